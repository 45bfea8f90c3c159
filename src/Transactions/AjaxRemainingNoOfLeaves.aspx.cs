/*
 * Answers an AJAX leave-application query with one plain reply: a token such as "Fail",
 * "BorrowExist" or "BorrowNotExist", or the XML of a data set whose first table is renamed
 * "Details". Employee, leave type and dates come from the query string, and the date format and
 * user rights come from the session. The code first fetches the employee's required period for
 * that leave and date range. Only when that first row flags RemainingNoOfLeaves as "N" or "Y" does
 * it fetch the remaining balance, and a zero balance turns into a borrow check.
 */
using System;using System.Data;
public partial class Transactions_AjaxRemainingNoOfLeaves : Base.BasePage
{
    //Class objects.....
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Balance result, whose renamed "Details" table is sent back when the balance is not zero.
    /// </summary>
    private DataSet dsRemainingNoOfleaves = new DataSet();
    /// <summary>
    /// Required-period result; the RemainingNoOfLeaves value in its first row is read as a flag,
    /// not a number.
    /// </summary>
    private DataSet dsRequiredPeriod = new DataSet();
    private cls_Common objclsCommon = new cls_Common();
    /// <summary>
    /// Year setting for the balance lookup; stays 0 unless ApplicationYear has a value.
    /// </summary>
    private int intYearSettingsId = 0;

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // Both ids must have values, and the literal "-Select-" counts as no leave type chosen.
        if (Request.QueryString["EmpId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "-Select-")
        {
            int intEmpID = Convert.ToInt32(Request.QueryString["EmpId"]);
            // An individual user applies for their own employee only: another employee's id is answered as nothing found.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && intEmpID != Convert.ToInt32(Session["EmpAutoId"]))
            {
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
                Response.End();
            }
            int intLeaveID = Convert.ToInt32(Request.QueryString["leaveTypeId"]);
            string strFromDate = Request.QueryString["LeaveFromDate"].ToString();
            string strToDate = Request.QueryString["LeaveToDate"].ToString();
            // Dates are reshaped from the session's date format, then Convert.ToDateTime parses
            // them with the current culture and they are passed on as short date strings.
            strFromDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), strFromDate);
            strToDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), strToDate);
            try
            {
                dsRequiredPeriod = objLeaveApplicationEventData.GetEmployeeRequiredPeriod(intEmpID, intLeaveID, Convert.ToDateTime(strFromDate).ToShortDateString().ToString(), Convert.ToDateTime(strToDate).ToShortDateString().ToString());
                if (dsRequiredPeriod.Tables.Count > 0)
                {
                    // Renamed so GetXml writes each row as a "Details" element.
                    dsRequiredPeriod.Tables[0].TableName = "Details";
                    // "N" or "Y" leads on to the balance; any other value makes the
                    // required-period rows themselves the reply.
                    if (dsRequiredPeriod.Tables[0].Rows[0]["RemainingNoOfLeaves"].ToString() == "N" || dsRequiredPeriod.Tables[0].Rows[0]["RemainingNoOfLeaves"].ToString() == "Y")
                    {
                        if (Request.QueryString["ApplicationYear"] != string.Empty && Request.QueryString["ApplicationYear"] != null)
                        {
                            // For example, ApplicationYear=5 asks for year setting 5; an empty or
                            // missing value keeps 0.
                            intYearSettingsId = Convert.ToInt32(Request.QueryString["ApplicationYear"].ToString());
                        }
                        dsRemainingNoOfleaves = objLeaveApplicationEventData.GetRemainingNumberOfLeavesForLeaveApplication(intEmpID, intLeaveID, intYearSettingsId);
                        if (dsRemainingNoOfleaves.Tables.Count > 0)
                        {
                            // A first table with no rows writes nothing, so the final Response.End
                            // sends an empty body.
                            if (dsRemainingNoOfleaves.Tables[0].Rows.Count > 0)
                            {
                                dsRemainingNoOfleaves.Tables[0].TableName = "Details";
                                if (dsRemainingNoOfleaves.Tables["Details"].Rows.Count > 0)
                                {
                                    // Zero is matched as text: "0.00" and "0.0" count as zero, but
                                    // "0" would go to the XML branch.
                                    if (dsRemainingNoOfleaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"].ToString() == "0.00" || dsRemainingNoOfleaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"].ToString() == "0.0")
                                    {
                                        DataSet ds = new DataSet();
                                        ds = objLeaveApplicationEventData.CheckBorrowExists(intEmpID, intLeaveID);
                                        // Only the exact text "True" means borrowing exists; any
                                        // other value, "False" included, gives BorrowNotExist.
                                        if (ds.Tables[0].Rows[0]["Borrow"].ToString() == "True")
                                        {
                                            Response.Clear();
                                            Response.ContentType = "text/xml";
                                            Response.Write("BorrowExist");
                                            ds.Dispose();
                                        }
                                        else
                                        {
                                            Response.Clear();
                                            Response.ContentType = "text/xml";
                                            Response.Write("BorrowNotExist");
                                            ds.Dispose();
                                        }
                                    }
                                    else
                                    {
                                        Response.Clear();
                                        Response.ContentType = "text/xml";
                                        Response.Write(dsRemainingNoOfleaves.GetXml());
                                        dsRemainingNoOfleaves.Dispose();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The balance lookup returned no table at all.
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write("Fail");
                        }
                    }
                    else if (dsRequiredPeriod.Tables["Details"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsRequiredPeriod.GetXml());
                        dsRequiredPeriod.Dispose();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write("Fail");
                    }
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }
            catch (Exception ex)
            {
                // The message is written without Response.Clear, so it follows anything already
                // written.
                Response.Write(ex.Message);
            }
        }
        else
        {
            // Reached when EmpId or leaveTypeId is empty or leaveTypeId is "-Select-".
            Response.Write("Fail");
        }
        // Ends the response for every path that reaches here, so no page markup follows the reply.
        Response.End();
    }
}
