using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public class Transactions_AjaxRemainingNoOfLOPDays : Base.BasePage 
{
    protected HtmlForm form1;

    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    DataSet dsRemainingNoOfLOPDays = new DataSet();
    cls_Common objclsCommon = new cls_Common();
    int intYearSettingsId = 0;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        
        // The lookup runs only when EmpId and leaveTypeId are non-empty and leaveTypeId is not the
        // "-Select-" placeholder; any other request is answered with the plain text "Fail".
        if (Request.QueryString["EmpId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "-Select-")
        {
            int intEmpID = Convert.ToInt32(Request.QueryString["EmpId"]);
            // An individual user applies for their own employee only: another employee's id is answered as nothing found.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && intEmpID != Convert.ToInt32(Session["EmpAutoId"]))
            {
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
                // Response.End ends the request here, so no lookup runs for another employee's id;
                // it sits outside the try block, so the catch below never intercepts it.
                Response.End();
            }
            int intLeaveTypeId = Convert.ToInt32(Request.QueryString["leaveTypeId"]);
            string LeaveFromDate = Request.QueryString["LeaveFromDate"].ToString();
            string LeaveToDate = Request.QueryString["LeaveToDate"].ToString();
            // Both dates are rewritten from the session's date format by DateConvertion, then
            // parsed by Convert.ToDateTime and passed on as short-date strings in the server
            // culture.
            LeaveFromDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveFromDate);
            LeaveToDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveToDate);
            if (!string.IsNullOrEmpty(Request.QueryString["ApplicationYear"]))
            {
                // When ApplicationYear is absent, intYearSettingsId keeps its field default of 0.
                intYearSettingsId = Convert.ToInt32(Request.QueryString["ApplicationYear"].ToString());
            }
            try
            {
                dsRemainingNoOfLOPDays = objLeaveApplicationEventData.GetRemainingNoOfLOP(intEmpID, intLeaveTypeId, Convert.ToDateTime(LeaveFromDate).ToShortDateString().ToString(), Convert.ToDateTime(LeaveToDate).ToShortDateString().ToString(), intYearSettingsId);

                if (dsRemainingNoOfLOPDays.Tables.Count > 0)
                {
                    // Renaming the first table to "Details" makes GetXml emit each row as a
                    // Details element inside the DataSet's root element.
                    dsRemainingNoOfLOPDays.Tables[0].TableName = "Details";
                    // If the table has no rows, nothing is written here and the request ends at
                    // Response.End below.
                    if (dsRemainingNoOfLOPDays.Tables["Details"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsRemainingNoOfLOPDays.GetXml());
                        dsRemainingNoOfLOPDays.Dispose();
                    }
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }
            catch
            {
                // Any failure while parsing the dates or running the lookup is answered with
                // "Fail".
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
            }
        }
        else
        {
            Response.Write("Fail");
        }
        // Response.End sends only what was written above, so the page's markup is not rendered
        // after it.
        Response.End();
    }
}
