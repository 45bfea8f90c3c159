/*
 * Answers an AJAX request with an employee's remaining restricted holidays for one leave type and
 * year. It reads EmpId, leaveTypeId and an optional ApplicationYear from the query string, and
 * blocks individual users from querying other employees. It then subtracts the holidays already
 * taken from the year's maximum. The reply is plain text, either "remaining,fromDate,toDate" or
 * "Fail", and the response is ended so no page markup follows it.
 */
using System;
using System.Data;
using Base;
using BusinessAccessLayer;

public class Transactions_AjaxRemainingNoOfHolidays : BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    DataSet dsRemainingNoOfHolidays = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    DataSet dsMaximumHolidays = new DataSet();

    /// <summary>
    /// Stays 0 when the request carries no ApplicationYear, and that 0 is passed to both data
    /// calls.
    /// </summary>
    int intYearSettingsId = 0;
    /// <summary>
    /// Set from the last taken-holiday row whose holiday_Id matches the requested leave type.
    /// </summary>
    private string FromDate;
    private string ToDate;
   
    /// <summary>
    /// Typed views of the request's profile and application instance.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get { return ((System.Web.Profile.DefaultProfile)(this.Context.Profile)); }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);   
         if (this.IsPostBack == false)
        {
            if (string.IsNullOrEmpty(Request.QueryString["EmpId"]) || string.IsNullOrEmpty(Request.QueryString["leaveTypeId"]))
            {
                Response.Write("Fail");
            }
            else
            {
                // Convert.ToInt32 throws on a non-numeric EmpId. This sits outside the try block,
                // so the exception is not caught here.
                int intEmpID = Convert.ToInt32(Request.QueryString["EmpId"]);
                // An individual user applies for their own employee only: another employee's id is answered as nothing found.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && intEmpID != Convert.ToInt32(Session["EmpAutoId"]))
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                    // Ends the request here, so none of the lookup below runs for a blocked user.
                    Response.End();
                }
                int intHolidayTypeID = Convert.ToInt32(Request.QueryString["leaveTypeId"]);

                if (Request.QueryString["ApplicationYear"] != string.Empty && Request.QueryString["ApplicationYear"] != null)
                {
                    intYearSettingsId = Convert.ToInt32(Request.QueryString["ApplicationYear"].ToString());
                }
                try
                {
                
                   dsMaximumHolidays = objLeaveApplicationEventData.GetMaximumNoOfHolidays(intYearSettingsId);
                   // Naming the first table "Details" is what lets GetXml and Tables["Details"]
                   // below refer to it.
                   dsMaximumHolidays.Tables[0].TableName = "Details";
                    if (dsMaximumHolidays.Tables[0].Rows[0]["RetrictedHolidays"].ToString() != null)
                    {
                        decimal intRemainingCount = 0;

                        decimal takenHoliday = 0;
                        dsRemainingNoOfHolidays = objLeaveApplicationEventData.GetNumberOfHolidaysTaken(intEmpID, intHolidayTypeID, intYearSettingsId);

                        if (dsRemainingNoOfHolidays.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in dsRemainingNoOfHolidays.Tables[0].Rows)
                            {
                                
                                    // Adds up HolidaysTaken over every returned row, whatever its
                                    // holiday_Id.
                                    takenHoliday = takenHoliday + Convert.ToDecimal(dr["HolidaysTaken"]);
                                    if (Convert.ToInt32(dr["holiday_Id"]) == intHolidayTypeID)
                                    {
                                        FromDate = dr["Holiday_FromDate"].ToString();
                                        ToDate = dr["Holiday_ToDate"].ToString();
                                    }
                               
                            }
                            // Example: a maximum of 3 with 1.5 taken gives 1.5 remaining.
                            intRemainingCount = Convert.ToInt32(dsMaximumHolidays.Tables[0].Rows[0]["RetrictedHolidays"]) - takenHoliday;
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            // Dates are formatted with the session's MDateFormat. If no row
                            // matched the leave type, FromDate is still null, DateTime.Parse
                            // throws, and the catch writes the exception message instead.
                            Response.Write(Convert.ToString(intRemainingCount) + "," + DateTime.Parse(FromDate).ToString(Session["MDateFormat"].ToString()) + "," + DateTime.Parse(ToDate).ToString(Session["MDateFormat"].ToString()));

                        }
                        else
                        {
                            // No taken-holiday rows are answered with "Fail", not with the full
                            // maximum.
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write("Fail");
                        }
                    }
                    else
                    {
                        if (dsMaximumHolidays.Tables["Details"].Rows.Count > 0)
                        {
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write(dsMaximumHolidays.GetXml());
                            dsMaximumHolidays.Dispose();
                        }
                        else
                        {
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write("Fail");
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    // Any failure is reported by writing the exception's message text as the
                    // response body, for example when the maximum table has no rows.
                    Response.Write(ex.Message);
                }
            }
            // Runs for the missing-parameter "Fail" as well as for every lookup result. It cuts
            // the response off so only the text written above is sent.
            Response.End();
        }
    }
}
