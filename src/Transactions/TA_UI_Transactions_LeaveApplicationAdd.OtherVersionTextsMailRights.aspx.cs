/*
 * Localizes the leave-application page's labels, grid column captions, validator messages, buttons
 * and dropdown items from resourceManager for a given culture. Builds a leave-application email by
 * filling placeholders in an HTML template loaded through eventData, then sends it through
 * common.SendMail; if any step fails, it clears tGdodK967Co and logs the attempt as "failed"
 * instead. Checks the user's group rights from Session and redirects to the default page when none
 * are returned. These members share page state: resourceManager, culture, Session, eventData,
 * rightsDataSet and the two dropdowns ddl_SessionFrom and ddl_SessionTo.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.SessionState;
using System.Configuration;
using System.Resources;
using System.Globalization;
using System.Net.Mail;

public partial class Transactions_TA_UI_Transactions_LeaveApplicationAdd : Base.BasePage, IRequiresSessionState
{
    /// <summary>
    /// Uses fixed positions: the grid needs at least nine columns, ddl_SessionFrom and
    /// ddl_SessionTo at least three items, and ddl_Type at least five, or an index exception is
    /// thrown. Grid column 0 keeps its markup caption.
    /// </summary>
    private void LocalizeControls(CultureInfo ci)
    {
        lbl_HeaderLeaveApplication.Text = resourceManager.GetString("AddLeaveApplication", ci);
        lblIndicatesMandatoryFields.Text = resourceManager.GetString("IndicatesMandatoryFields", ci);
        lblLoading.Text = resourceManager.GetString("Loading", ci);

        lbl_EmployeeName.Text = resourceManager.GetString("EmployeeName", ci);
        lbl_EmployeeId.Text = resourceManager.GetString("EmployeeId", ci);
        lblTimePeriod.Text = resourceManager.GetString("TimePeriod", ci);
        lblLeaveStartDate.Text = resourceManager.GetString("EmployeeStatus", ci);
        lblLeaveEndDate.Text = resourceManager.GetString("CompanyName", ci);

        grv_LeaveApplication.Columns[1].Caption = resourceManager.GetString("LeaveDate", ci);
        grv_LeaveApplication.Columns[2].Caption = resourceManager.GetString("EmployeeId", ci);
        grv_LeaveApplication.Columns[3].Caption = resourceManager.GetString("EmployeeName", ci);
        grv_LeaveApplication.Columns[4].Caption = resourceManager.GetString("HalfDay", ci);
        grv_LeaveApplication.Columns[5].Caption = resourceManager.GetString("LeaveSession", ci);
        grv_LeaveApplication.Columns[6].Caption = resourceManager.GetString("ProcessDate", ci);
        grv_LeaveApplication.Columns[7].Caption = resourceManager.GetString("LeaveStatus", ci);
        grv_LeaveApplication.Columns[8].Caption = resourceManager.GetString("Reason", ci);

        lblEmployeeId.Text = resourceManager.GetString("EmployeeId", ci);
        lblEmployeeName.Text = resourceManager.GetString("EmployeeName", ci);
        lblempname.Text = resourceManager.GetString("EmployeeName", ci);
        lblFromDate.Text = resourceManager.GetString("EmployeeStatus", ci);
        lblLeave.Text = resourceManager.GetString("Leave", ci);
        lblLeaveApplicationDate.Text = resourceManager.GetString("LeaveDate", ci);
        lblLeaveRestrictedHoliday.Text = resourceManager.GetString("LeaveRestrictedHoliday", ci);
        lblLeaveType.Text = resourceManager.GetString("LeaveType", ci);
        lblNumberofdaysapplied.Text = resourceManager.GetString("NumberofDaysApplied", ci);
        lblReason.Text = resourceManager.GetString("Reason", ci);
        lblRemainingNumberofLeave.Text = resourceManager.GetString("RemainingNumberofLeave", ci);
        lblToDate.Text = resourceManager.GetString("CompanyName", ci);

        CustomValidator1.ErrorMessage = resourceManager.GetString("CanceledLeaveComparison", ci);
        cus_ComDate.ErrorMessage = resourceManager.GetString("INVALIDDATE", ci);
        CustomValidator2.ErrorMessage = resourceManager.GetString("NoLeaveComparison", ci);
        chkBorrowLeave.Text = resourceManager.GetString("Borrowleave", ci);
        lblApplicationYear.Text = resourceManager.GetString("ApplicationYear", ci);
        btnAdd.Text = "   " + resourceManager.GetString("btnSave", ci);
        btnCancel.Text = "   " + resourceManager.GetString("Cancel", ci);
        lblSelectEmployee.Text = resourceManager.GetString("SelectEmployee", ci);
        // btnQuota is always given an empty caption, whatever the culture.
        btnQuota.Text = "";
        rbtnCurrentYear.Text = resourceManager.GetString("CurrentYear", ci);
        rbtnSuccessiveYear.Text = resourceManager.GetString("SuccessiveYear", ci);

        // The item order is Select, FN, AN; the email later copies the selected item's localized
        // text from these lists.
        ddl_SessionFrom.Items[0].Text = resourceManager.GetString("Select", ci);
        ddl_SessionFrom.Items[1].Text = resourceManager.GetString("FN", ci);
        ddl_SessionFrom.Items[2].Text = resourceManager.GetString("AN", ci);

        ddl_SessionTo.Items[0].Text = resourceManager.GetString("Select", ci);
        ddl_SessionTo.Items[1].Text = resourceManager.GetString("FN", ci);
        ddl_SessionTo.Items[2].Text = resourceManager.GetString("AN", ci);


        lblSession.Text = resourceManager.GetString("LeaveSession", ci);

        ddl_Type.Items[0].Text = resourceManager.GetString("Select", ci);
        ddl_Type.Items[1].Text = resourceManager.GetString("Leave", ci);
        ddl_Type.Items[2].Text = resourceManager.GetString("Holiday", ci);
        ddl_Type.Items[3].Text = resourceManager.GetString("LeaveRestrictedHoliday", ci);
        ddl_Type.Items[4].Text = resourceManager.GetString("ComboOFF", ci);

        ddl_LeaveType.Items[0].Text = resourceManager.GetString("Select", ci);
        lblEmpId.Text = resourceManager.GetString("EmployeeId", ci);
    }
    /// <summary>
    /// Any exception from the template lookup, address parsing or sending is caught, so callers see
    /// no exception, only the change to tGdodK967Co and the logged row.
    /// </summary>
    private void SendLeaveApplicationEmail(int chn, int lcby, string ccadd, string toadd, string emailid, double remleave, string lvenddate, string lvestdate, string empname, string empnum, string leavedate, string session, string remarks, string leavetype, string reason)
    {
        string sessions = string.Empty;
        MailMessage mailmsg = new MailMessage();
        string mailsubject = string.Empty;
        try
        {

            // "0", "1" and "3" are swapped whole for localized text. For "2", Replace gives the
            // same result because the string is just "2". Any other value has each "-1" replaced,
            // so "5-1" becomes "5" followed by the Leave text; values without "-1" pass through
            // unchanged.
            switch (leavetype)
            {

                case "0":
                    leavetype = resourceManager.GetString("Holiday", culture);
                    break;
                case "1":
                    leavetype = resourceManager.GetString("LeaveRestrictedHoliday", culture);
                    break;
                case "2":
                    leavetype = leavetype.Replace("2", resourceManager.GetString("ComboOFF", culture));
                    break;
                case "3":
                    leavetype = resourceManager.GetString("WholeDay", culture);
                    break;
                default:
                    if (leavetype.Contains("-1"))
                    {
                        leavetype = leavetype.Replace("-1", resourceManager.GetString("Leave", culture));
                    }
                    break;
            }

            DataTable ds = new DataTable();
            string sqlQuery = "select Script from UTIL_Email_Scripts where RequestId=5 and Active='true'";
            ds = eventData.GetEmailScripts(sqlQuery);
            // If no active template row comes back, Rows[0] throws and the catch block logs the
            // failure.
            string Htmlscripts = Convert.ToString(ds.Rows[0]["Script"]);
            // A non-empty Session sender wins over the app setting. sessions keeps the chosen
            // sender so the failure log can record it.
            if (Session["SMTPServerEmailId"] != null && Convert.ToString(Session["SMTPServerEmailId"]) != string.Empty)
            {
                mailmsg.From = new System.Net.Mail.MailAddress(Convert.ToString(Session["SMTPServerEmailId"]));
                sessions = Convert.ToString(Session["SMTPServerEmailId"]);
            }
            else
            {
                // A missing app setting makes the MailAddress constructor throw, which ends in the
                // catch block.
                mailmsg.From = new System.Net.Mail.MailAddress(ConfigurationManager.AppSettings.Get("SMTPServerEmailId"));
                sessions = Convert.ToString(ConfigurationManager.AppSettings.Get("SMTPServerEmailId"));
            }
            mailmsg.To.Add(new System.Net.Mail.MailAddress(toadd));

            if (toadd != emailid)
            {
                mailsubject = resourceManager.GetString("LeaveApplication", culture);
            }
            else
            {
                mailsubject = resourceManager.GetString("ApplyLeave", culture);
            }
            // Only an exactly empty ccadd skips CC; a null value still reaches MailAddress and
            // throws.
            if (ccadd != string.Empty)
            {
                mailmsg.CC.Add(new System.Net.Mail.MailAddress(ccadd));
            }

            // With empname "A", leavedate "01-02", empnum "7", remarks "R" and reason "X", the
            // subject becomes the LeaveApplication text followed by "_A_01-02_7_R_X".
            mailmsg.Subject = resourceManager.GetString("LeaveApplication", culture) + "_" + empname + "_" + leavedate + "_" + empnum + "_" + remarks + "_" + reason;
            mailmsg.Body = Htmlscripts.Replace("@Redirect", resourceManager.GetString("LeaveApplication", culture));
            mailmsg.Body = mailmsg.Body.Replace("@To", resourceManager.GetString("To", culture));
            mailmsg.Body = mailmsg.Body.Replace("@ORG_TAGDATE", resourceManager.GetString("EmployeeId", culture));
            mailmsg.Body = mailmsg.Body.Replace("@CCId", HttpUtility.HtmlEncode(leavedate));
            mailmsg.Body = mailmsg.Body.Replace("@PROCESS_DATE", HttpUtility.HtmlEncode(empnum));
            mailmsg.Body = mailmsg.Body.Replace("@EMPNAME", resourceManager.GetString("EmployeeName", culture));
            mailmsg.Body = mailmsg.Body.Replace("@EMPID", HttpUtility.HtmlEncode(empname));
            mailmsg.Body = mailmsg.Body.Replace("@LEAVEDATE", resourceManager.GetString("ToId", culture));
            mailmsg.Body = mailmsg.Body.Replace("@htSESSION", HttpUtility.HtmlEncode(leavetype));
            mailmsg.Body = mailmsg.Body.Replace("@FH_Sal", resourceManager.GetString("LeaveType", culture));
            // Convert.ToString(double) formats with the current culture, so 2.5 may show as "2,5".
            mailmsg.Body = mailmsg.Body.Replace("@FH_Date", Convert.ToString(remleave));
            mailmsg.Body = mailmsg.Body.Replace("@CC", resourceManager.GetString("Cc", culture));
            mailmsg.Body = mailmsg.Body.Replace("@MailId", resourceManager.GetString("MailId", culture));
            mailmsg.Body = mailmsg.Body.Replace("@EmailId", HttpUtility.HtmlEncode(lvenddate));
            mailmsg.Body = mailmsg.Body.Replace("@htSTDATE", resourceManager.GetString("EmployeeStatus", culture));
            mailmsg.Body = mailmsg.Body.Replace("@htFROM", HttpUtility.HtmlEncode(lvestdate));
            mailmsg.Body = mailmsg.Body.Replace("@htTO", resourceManager.GetString("CompanyName", culture));
            mailmsg.Body = mailmsg.Body.Replace("@htSTCON", resourceManager.GetString("LeaveSession", culture));
            // The session texts come from the page's dropdowns, not from the parameters. These
            // lists always have a selection once they hold items.
            mailmsg.Body = mailmsg.Body.Replace("@htSESS", HttpUtility.HtmlEncode(ddl_SessionFrom.SelectedItem.Text));
            mailmsg.Body = mailmsg.Body.Replace("@htDATE", resourceManager.GetString("EmployeeStatus", culture));
            mailmsg.Body = mailmsg.Body.Replace("@htEMD", HttpUtility.HtmlEncode(ddl_SessionTo.SelectedItem.Text));
            mailmsg.Body = mailmsg.Body.Replace("@htENDSESS", resourceManager.GetString("CompanyName", culture));
            mailmsg.Body = mailmsg.Body.Replace("@str", HttpUtility.HtmlEncode(session));
            mailmsg.Body = mailmsg.Body.Replace("@htMonth", resourceManager.GetString("Reason", culture));
            string mailmessage = mailmsg.Body;

            // Every occurrence of the exact text dir="rtl" with its trailing space is replaced by
            // a string joined from the display name, chn, lcby, the encoded reason and fixed
            // words, ending in "/". A template without that text is left unchanged.
            mailmsg.Body = mailmessage.Replace(@"dir=""rtl"" ", HttpUtility.HtmlEncode(Convert.ToString(Session["DisplayName"])) + "add_success" + Convert.ToString(chn) + "EmployeeId" + lcby + "CanceledLeavesuccessfully" + HttpUtility.HtmlEncode(reason) + "/");

            common.SendMail(mailmsg);

        }
        catch
        {
            tGdodK967Co = false;
            eventData.InsertLeaveApplicationDetailsInEmailTrigger(RPoodDxanQ8, sessions, toadd, ccadd, resourceManager.GetString("LeaveApplication", culture) + "_" + empname + "_" + leavedate + "_" + empnum + "_" + remarks + "_" + mailsubject, Convert.ToString(mailmsg.Body), "", "failed");
        }
    }

    private void VerifyRights()
    {
        // A missing Groupid converts to 0. The returned dataset stays in rightsDataSet for the
        // rest of the page.
        rightsDataSet = checkUser.checkRights(22, Convert.ToInt32(Session["Groupid"]), "Timeattendance");
        if (rightsDataSet.Tables[0].Rows.Count == 0)
        {
            // Response.Redirect with a single argument ends the current response, so no further
            // page code runs for a user without rights.
            Response.Redirect("../../../UI/Default.aspx");
        }
    }

}
