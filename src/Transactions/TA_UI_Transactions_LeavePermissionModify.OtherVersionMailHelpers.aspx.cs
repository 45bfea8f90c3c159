/*
 * Builds and sends the notification e-mail for a permission request whose status was changed on
 * this page. SendPermissionEmail reads the result status, hierarchy level and hierarchy settings
 * from ViewState, takes To and CC recipients from its parameters, the requester's address and CC
 * group rows from ccGroupEventData, and then removes duplicate addresses. The body comes from a
 * template row fetched through leaveApplicationData, and its placeholders are filled with
 * localized labels and request values before common.SendMail is called. SplitAddresses breaks a
 * ';' separated list into the single addresses used for the To list. Any exception along the way
 * is caught and shown to the user as a startup script error message.
 */
#region USING DIRECTIVES

using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Resources;
using System.Web.SessionState;
using System.Net.Sockets;
using System.Net.Mail;
using System.Net.Mime;
using AjaxControlToolkit;

#endregion

public partial class Transactions_TA_UI_Transactions_LeavePermissionModify : Base.BasePage
{
    #region UTILITY FUNCTIONS

    /*NAME: SendPermissionEmail
    * PURPOSE : For sending mail*/
    /// <summary>
    /// SendPermissionEmail
    /// </summary>

    private void SendPermissionEmail(Int64 intemail, Int64 iTranSeqId, int iLevel, int iLeaveApplnDetailsSeqID, string strEmpIds, string strCCEmpIds, string strNotFoundEmpIds,
        string strComment, string strNotFoundCCEmpIds, string strEmpName, string strTransTime, string strResultStatus, string strPermissionDate
        , string strNumberRangId)
    {
        try
        {
            // Builds the link base from the page the request came from. Request.UrlReferrer is
            // null when the browser sends no referrer, so the current request URL is used instead.
            string strUrl = Convert.ToString(Request.UrlReferrer ?? Request.Url);//This will give the excat url where btnapply is clicked
            int iIndexVal = strUrl.LastIndexOf('/');
            strUrl = strUrl.Substring(0, iIndexVal - 1);
            iIndexVal = strUrl.LastIndexOf('/');
            strUrl = strUrl.Substring(0, iIndexVal + 1);
            string strSplitUrl = strUrl;
            string[] arrSplitStr = strSplitUrl.Split('/');
            string strPagePath = string.Empty;
            strPagePath = Convert.ToString(ConfigurationManager.AppSettings["REQ_LINK_PATH_INT"]);
            strUrl = strUrl.Replace(Convert.ToString(arrSplitStr[2]), strPagePath);
            MailMessage objMailMsg = new MailMessage();
            SmtpClient objSmtpClient = new SmtpClient();
            ContentType objHtmlType = new ContentType("text/html");
            ContentType objPlainType = new ContentType("text/plain");

            // Only the first row of the template table is read, so an empty result throws and ends
            // in the catch block without sending anything.
            DataTable dtTemplate = new DataTable();
            string strRequestedEmpId = lbl_EmployeeID.Text;
            string Lan = LeaveApplicationCommon.TIMECHECK_MAIL_TEMPLATE_HEADER;
            dtTemplate = leaveApplicationData.GetEmailScripts(Lan);
            string stremailTemplate = Convert.ToString(dtTemplate.Rows[0]["vcmaillerbody"]);

            // The sender is the admin address from session when it is present and non-empty;
            // otherwise it is the SMTP_EMAIL application setting.
            if (this.Session["AdminEmail"] != null && Convert.ToString(this.Session["AdminEmail"]) != string.Empty)
            {
                objMailMsg.From = new MailAddress(Convert.ToString(this.Session["AdminEmail"]));
            }
            else
            {
                objMailMsg.From = new MailAddress(ConfigurationManager.AppSettings.Get("SMTP_EMAIL"));
            }
            // The requester is always copied. An empty ViewState value makes the MailAddress
            // constructor throw, which also lands in the catch block.
            objMailMsg.CC.Add(new MailAddress(Convert.ToString(ViewState["RequestedEmployeeEmailId"])));

            // Approved and rejected results go to strEmpIds. For BASED_ON_SYSTEM the hierarchy
            // level decides: level "0" uses strEmpIds, and level "1" uses strCCEmpIds while moving
            // strEmpIds to CC. Any other status or level leaves To empty.
            string strGetToEmpIds = string.Empty;
            if (Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.STATUS_APPROVED || Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.STATUS_REJECTED)
            {
                strGetToEmpIds = strEmpIds;
            }
            if (Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.BASED_ON_SYSTEM)
            {
                if (Convert.ToString(this.ViewState["HierarchyLevel"]) == "0")
                {
                    strGetToEmpIds = strEmpIds;
                }
                if (Convert.ToString(this.ViewState["HierarchyLevel"]) == "1")
                {
                    strGetToEmpIds = strCCEmpIds;
                    // MailAddressCollection.Add(string) accepts a comma separated list, so the ';'
                    // separators are converted before the whole list is added in one call.
                    objMailMsg.CC.Add(strEmpIds.Replace(';', ','));
                }
            }

            // Each ';' separated entry becomes its own To address, and an entry that is not a
            // valid address throws.
            if (strGetToEmpIds != string.Empty)
            {
                string[] arrEmailAddress = SplitAddresses(strGetToEmpIds);
                MailAddressCollection objmailcol = objMailMsg.To;
                for (int i = 0; i < arrEmailAddress.Length; i++)
                {
                    MailAddress mailaddtest = new MailAddress(arrEmailAddress[i]);
                    objmailcol.Add(mailaddtest);
                }
            }
            // The status chosen here is reused in the subject, the {Status1} placeholder and the
            // link inserted at the end. A BASED_ON_SYSTEM result is reported as cancelled.
            string strApproveStatus = string.Empty;
            if (Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.STATUS_APPROVED)
            {
                strApproveStatus = LeaveApplicationCommon.STATUS_APPROVED;
                // The subject is built from message constants, the permission date, the
                // requester's name and id, and the status, with lookup fragments around the id and
                // the status.
                objMailMsg.Subject = ICareCommon.PERMISSION_MAIL_MESSAGEID + " " + strPermissionDate + " " + ICareCommon.PERMISSION_MAIL_FROMID + " " + lbl_EmployeeName.Text + " (" + strRequestedEmpId + ResourceStrings.StringLookup.q0U4TIatL9g(369668) + strApproveStatus + ResourceStrings.StringLookup.q0U4TIatL9g(369704);
            }
            else if (Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.STATUS_REJECTED)
            {
                strApproveStatus = LeaveApplicationCommon.STATUS_REJECTED;
                objMailMsg.Subject = ICareCommon.PERMISSION_MAIL_MESSAGEID + " " + strPermissionDate + " " + ICareCommon.PERMISSION_MAIL_FROMID + " " + lbl_EmployeeName.Text + " (" + strRequestedEmpId + ResourceStrings.StringLookup.q0U4TIatL9g(369668) + strApproveStatus + ResourceStrings.StringLookup.q0U4TIatL9g(369704);
            }
            else if (Convert.ToString(ViewState["strResultModifyStatus"]) == LeaveApplicationCommon.BASED_ON_SYSTEM)
            {
                strApproveStatus = LeaveApplicationCommon.STATUS_CANCELLED;
                // A cancellation uses its own fixed subject constant instead of the status text.
                objMailMsg.Subject = ICareCommon.PERMISSION_MAIL_MESSAGEID + " " + strPermissionDate + " " + ICareCommon.PERMISSION_MAIL_FROMID + " " + lbl_EmployeeName.Text + " (" + strRequestedEmpId + ") " + ICareCommon.PERMISSION_MAIL_SUBJECTCANCELLED;
            }

            // When EmpHierarchyProvider is 1 the CC group is looked up under the manager module
            // name, and otherwise under the employee module name. Both lookups use the same group
            // id and code.
            DataSet dtCC = new DataSet();
            bool isMailSend = false;
            if (Convert.ToInt16(ViewState["EmpHierarchyProvider"]) == 1)
            {
                dtCC = ccGroupEventData.GetCCEmailIds(Convert.ToInt16(ViewState["EmpHierarchyGroupID"]), Convert.ToInt16(ViewState["EmpHierarchyCode"]), LeaveApplicationCommon.HCM_MANAGER_MODULENAME);
                // The second table's first row carries the notification flag that later allows
                // strCCEmpIds onto an approval mail. The null check does not guard against the
                // second table being absent.
                if (dtCC != null && dtCC.Tables[1].Rows.Count > 0 && Convert.ToBoolean(dtCC.Tables[1].Rows[0]["intNotification"]))
                {
                    isMailSend = true;
                }
            }
            else
            {
                dtCC = ccGroupEventData.GetCCEmailIds(Convert.ToInt16(ViewState["EmpHierarchyGroupID"]), Convert.ToInt16(ViewState["EmpHierarchyCode"]), LeaveApplicationCommon.HCM_EMPLOYEE_MODULENAME);
                if (dtCC != null && dtCC.Tables[1].Rows.Count > 0 && Convert.ToBoolean(dtCC.Tables[1].Rows[0][ResourceStrings.StringLookup.q0U4TIatL9g(21026)]))
                {
                    isMailSend = true;
                }
            }
            #region Comment
            // For approved and rejected mails, every CC group address in the first table is
            // copied. A cancelled mail copies them only when blnCancelCCMail is set in ViewState.
            if (strApproveStatus != LeaveApplicationCommon.STATUS_CANCELLED)
            {
                if (dtCC != null && dtCC.Tables.Count > 0 && dtCC.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dtCC.Tables[0].Rows)
                    {
                        MailAddressCollection objmailcol = objMailMsg.CC;
                        // Rows with a blank EmpEmailID are skipped rather than passed to
                        // MailAddress, which would throw on an empty string.
                        if (Convert.ToString(dr["EmpEmailID"]) != string.Empty)
                        {
                            MailAddress mailadd = new MailAddress(Convert.ToString(dr["EmpEmailID"]));
                            objmailcol.Add(mailadd);
                        }
                    }
                }
                // strCCEmpIds is added only to approval mails and only when the CC group's
                // notification flag was true.
                if (strApproveStatus == LeaveApplicationCommon.STATUS_APPROVED)
                {
                    // strCCEmpIds may hold several ';' separated addresses when notification
                    // is on.
                    if (isMailSend)
                    {
                        objMailMsg.CC.Add(strCCEmpIds.Replace(';', ','));
                    }
                }
            }
            else if (strApproveStatus == LeaveApplicationCommon.STATUS_CANCELLED)
            {
                if (ViewState["blnCancelCCMail"] != null && Convert.ToBoolean(ViewState["blnCancelCCMail"]))
                {
                    if (dtCC != null && dtCC.Tables.Count > 0 && dtCC.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtCC.Tables[0].Rows)
                        {
                            MailAddressCollection objmailcol = objMailMsg.CC;
                            if (Convert.ToString(dr["EmpEmailID"]) != string.Empty)
                            {
                                MailAddress mailadd = new MailAddress(Convert.ToString(dr["EmpEmailID"]));
                                objmailcol.Add(mailadd);
                            }
                        }
                    }
                }
            }
            #endregion

            // Duplicates are removed by value using MailAddress equality, and the integer counters
            // only serve as unique keys. To addresses are collected first, so an address present
            // in both lists stays in To and is dropped from CC.
            Hashtable uniqueTableTo = new Hashtable();
            Hashtable uniqueTableCC = new Hashtable();
            int key = 0; int key1 = 0;
            foreach (MailAddress email1 in objMailMsg.To)
            {
                if (!uniqueTableTo.ContainsValue(email1))
                {
                    uniqueTableTo.Add(key++, email1);
                }
            }
            foreach (MailAddress email1 in objMailMsg.CC)
            {
                if (!uniqueTableCC.ContainsValue(email1) && !uniqueTableTo.ContainsValue(email1))
                {
                    uniqueTableCC.Add(key1++, email1);
                }
            }
            // Both collections are cleared and refilled from the tables. The resulting order
            // follows Hashtable enumeration, which need not match the order in which addresses
            // were added.
            objMailMsg.To.Clear();
            objMailMsg.CC.Clear();
            foreach (DictionaryEntry emailId in uniqueTableTo)
            {
                objMailMsg.To.Add(Convert.ToString(emailId.Value));
            }
            foreach (DictionaryEntry emailId in uniqueTableCC)
            {
                objMailMsg.CC.Add(Convert.ToString(emailId.Value));
            }
            // Each label placeholder is replaced with a localized string from resourceManager for
            // the current culture, and each value placeholder with an HTML-encoded request value.
            // For example, {Name} receives the lblEmployeeName resource and {Name1} the encoded
            // employee name. Replacing {Name} first does not disturb {Name1}, because "{Name1}"
            // does not contain "{Name}".
            objMailMsg.Body = stremailTemplate.Replace("{ID}", resourceManager.GetString("strLeaveDetails", culture));
            objMailMsg.Body = objMailMsg.Body.Replace("{Employee}", resourceManager.GetString("lblEmployeeID.Text", culture));
            objMailMsg.Body = objMailMsg.Body.Replace("{1}", Server.HtmlEncode(strRequestedEmpId));
            objMailMsg.Body = objMailMsg.Body.Replace("{Name}", resourceManager.GetString("lblEmployeeName", culture));
            objMailMsg.Body = objMailMsg.Body.Replace("{Name1}", Server.HtmlEncode(lbl_EmployeeName.Text));
            objMailMsg.Body = objMailMsg.Body.Replace("{Date}", ResourceStrings.StringLookup.q0U4TIatL9g(339198));
            objMailMsg.Body = objMailMsg.Body.Replace("{Date1}", Server.HtmlEncode(strPermissionDate));
            objMailMsg.Body = objMailMsg.Body.Replace("{LeaveDate}", ResourceStrings.StringLookup.q0U4TIatL9g(339302));
            objMailMsg.Body = objMailMsg.Body.Replace("{LeaveDate1}", Server.HtmlEncode(lbl_PermissionApplicationDate.Text));
            objMailMsg.Body = objMailMsg.Body.Replace("{Duration}", resourceManager.GetString("lblDuration", culture));
            objMailMsg.Body = objMailMsg.Body.Replace("{Duration1}", Server.HtmlEncode(strTransTime));
            objMailMsg.Body = objMailMsg.Body.Replace("{Comment}", resourceManager.GetString("lblComments", culture));
            objMailMsg.Body = objMailMsg.Body.Replace("{Comment1}", Server.HtmlEncode(strComment));
            objMailMsg.Body = objMailMsg.Body.Replace("{Reason}", resourceManager.GetString("lblReason", culture));
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338460), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4960), culture));
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338494), Server.HtmlEncode(strNotFoundCCEmpIds));
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338522), resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(4992), culture));
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338552), Server.HtmlEncode(strEmpName));
            objMailMsg.Body = objMailMsg.Body.Replace("{Status}", resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(19358), culture));
            // The status text and strResultStatus are inserted as they are, while departmentFilter
            // comes from a member of this page class.
            objMailMsg.Body = objMailMsg.Body.Replace("{Status1}", strApproveStatus);
            objMailMsg.Body = objMailMsg.Body.Replace("{UserName}", resourceManager.GetString(ResourceStrings.StringLookup.q0U4TIatL9g(8916), culture));
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338606), strResultStatus);
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(352956), departmentFilter);
            // The last placeholder is replaced with a value built from a session entry followed by
            // intemail, iTranSeqId and strApproveStatus, each separated by fixed lookup fragments.
            objMailMsg.Body = objMailMsg.Body.Replace(ResourceStrings.StringLookup.q0U4TIatL9g(338630), Convert.ToString(this.Session[ResourceStrings.StringLookup.q0U4TIatL9g(223674)]) + ResourceStrings.StringLookup.q0U4TIatL9g(338658) + intemail + ResourceStrings.StringLookup.q0U4TIatL9g(224052) + iTranSeqId + ResourceStrings.StringLookup.q0U4TIatL9g(339434) + strApproveStatus + ResourceStrings.StringLookup.q0U4TIatL9g(339666));
            // Sending is delegated to common.SendMail with the finished message, so a failure
            // raised there also ends in the catch block.
            common.SendMail(objMailMsg);
        }
        catch
        {
            // The message is built from five error constants, with strNumberRangId placed between
            // the second and third so the user can tell which request's mail failed.
            string strErrorMessage = string.Empty;
            strErrorMessage += ICareCommon.LEAVE_MAIL_ERROR_1;
            strErrorMessage = strErrorMessage + ICareCommon.LEAVE_MAIL_ERROR_2 + strNumberRangId + ICareCommon.LEAVE_MAIL_ERROR_3;
            strErrorMessage += ICareCommon.LEAVE_MAIL_ERROR_4;
            strErrorMessage += ICareCommon.LEAVE_MAIL_ERROR_5;
            // The script is registered under ERROR_MESSAGE_CODE. ASP.NET keeps only the first
            // startup script registered with a given key in a request.
            Page.RegisterStartupScript(ICareCommon.ERROR_MESSAGE_CODE, strErrorMessage);
            isFirstLoad = false;
        }
    }
    private string[] SplitAddresses(string strEmailAddress)
    {
        return strEmailAddress.Split(';');
    }
    #endregion
}
