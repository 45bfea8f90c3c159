/*
 * Answers an AJAX request with XML listing the leave options for one employee, or with a plain
 * status word. The "leaveSource" query value picks which data-layer lookup runs: regular leave
 * types, loss-of-pay types, restricted holidays or encashment. Dates from the query are converted
 * with the session's date format before lookup. Each branch names the first table "Details",
 * writes the DataSet as XML and keeps it in Session["sessionLeaveTypes"]. If the table has no
 * rows, the branch writes "Fail".
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using BusinessAccessLayer;




public partial class Transactions_AjaxLeaveOptions : Base.BasePage
{
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    DataSet dsLeaveTypes = new DataSet();
    DataSet dsHolidays = new DataSet();
    DataSet dsLeaveTypesLOPDays = new DataSet();
    /// <summary>
    /// Filled from the query string, but read only by the restricted holiday lookup.
    /// </summary>
    int ApplicationYearsetting = 0;
    string LeaveFromDate = string.Empty;
    string LeaveToDate = string.Empty;
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objclsCommon = new cls_Common();

    
      /// <summary>
      /// Runs only on the first request and never on a postback, so posting back writes nothing.
      /// Every path ends with Response.End, so no page markup follows the written text.
      /// </summary>
      protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            // Cleared first so that a "Fail" or an unknown source leaves no list from an earlier
            // request in the session.
            Session["sessionLeaveTypes"] = null;
            // The four source checks below are separate ifs, but their values differ, so at most
            // one runs. Any other value writes nothing before the final Response.End.
            string leaveSource = Request.QueryString["leaveSource"]; ;
            int EmpId = Convert.ToInt32(Request.QueryString["EmpId"]);
            // An individual user applies for their own employee only: another employee's id is answered as nothing found.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && EmpId != Convert.ToInt32(Session["EmpAutoId"]))
            {
                // Response.End stops the request here, so the lookups below never run for a
                // refused employee.
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
                Response.End();
            }
            ApplicationYearsetting = Convert.ToInt32(Request.QueryString["ApplicationYearsetting"]);
            DataSet objEmpDs = new DataSet();

            objEmpDs = objLeaveApplicationEventData.GetEmployeeDetails(Convert.ToInt32(EmpId));

            // Reads the first employee row and assumes at least one exists. The level is used only
            // by the restricted holiday lookup.
            int EmpLevelId = Convert.ToInt32(objEmpDs.Tables[0].Rows[0]["LevelId"]);


            if (leaveSource == "Leave")
            {
                LeaveFromDate = Request.QueryString["LeaveFromDate"].ToString();
                LeaveToDate = Request.QueryString["LeaveToDate"].ToString();

                // Both dates are reformatted from the user's session date format before they reach
                // the data layer.
                LeaveFromDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveFromDate);
                LeaveToDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveToDate);


                dsLeaveTypes = objLeaveApplicationEventData.GetLeaveTypesOfEmployees(EmpId, LeaveFromDate, LeaveToDate);
                // Renaming the table sets the element name each row gets in the XML from GetXml.
                dsLeaveTypes.Tables[0].TableName = "Details";

                if (dsLeaveTypes.Tables["Details"].Rows.Count > 0)
                {
                   
                    // A first cell of "0" in the first row is answered with "CrossLeavePolicy"
                    // instead of a list, and nothing is stored in the session.
                    if (dsLeaveTypes.Tables[0].Rows[0][0].ToString() == "0")
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write("CrossLeavePolicy");
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsLeaveTypes.GetXml());
                        // The same DataSet that was serialized is kept in the session for later
                        // requests.
                        Session["sessionLeaveTypes"] = dsLeaveTypes;
                        dsLeaveTypes.Dispose();
                    }
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }
            if (leaveSource == "LOP")
            {
                 LeaveFromDate = Request.QueryString["LeaveFromDate"].ToString();
                LeaveToDate = Request.QueryString["LeaveToDate"].ToString();

                LeaveFromDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveFromDate);
                LeaveToDate = objclsCommon.DateConvertion(Session["MDateFormat"].ToString(), LeaveToDate);


                // The converted dates are parsed and then written back with ToShortDateString, so
                // the strings sent follow the server's current culture.
                dsLeaveTypesLOPDays = objLeaveApplicationEventData.GetLOPLeaveTypeDetails(EmpId, Convert.ToDateTime(LeaveFromDate).ToShortDateString().ToString(), Convert.ToDateTime(LeaveToDate).ToShortDateString().ToString());
                dsLeaveTypesLOPDays.Tables[0].TableName = "Details";
                if (dsLeaveTypesLOPDays.Tables["Details"].Rows.Count > 0)
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write(dsLeaveTypesLOPDays.GetXml());
                    Session["sessionLeaveTypes"] = dsLeaveTypesLOPDays;
                    dsLeaveTypesLOPDays.Dispose();
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }
            if (leaveSource == "Restricted Holiday")
            {
                // Fixed arguments: "Y" and a branch id of -1 go to every restricted holiday lookup
                // from this page.
                string managerOrEmployeeApply = "Y";
                int branchId = -1;
                string userGroupName = string.Empty;
                userGroupName = Convert.ToString(Session["UserGroupName"]);

                // The user group and parent level come from the session, while the employee's
                // level and the application year come from this request.
                dsHolidays = objLeaveApplicationEventData.GetRestrictedHoliday(
                    managerOrEmployeeApply,
                    branchId,
                    userGroupName,
                    EmpLevelId,
                    ApplicationYearsetting,
                    Convert.ToInt32(Session["parentLevelId"]),
                    EmpId);
                dsHolidays.Tables[0].TableName = "Details";

                if (dsHolidays.Tables["Details"].Rows.Count > 0)
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write(dsHolidays.GetXml());
                    Session["sessionLeaveTypes"] = dsHolidays;
                    dsHolidays.Dispose();
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }

            if (leaveSource == "Encashment")
            {
                
                    // This lookup takes the employee id as a string, not an int.
                    dsLeaveTypes = objLeaveApplicationEventData.SelectLeavetypeByEncashment(System.Convert.ToString(EmpId));
                    dsLeaveTypes.Tables[0].TableName = "Details";

                
            
                if (dsLeaveTypes.Tables["Details"].Rows.Count > 0)
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write(dsLeaveTypes.GetXml());
                    Session["sessionLeaveTypes"] = dsLeaveTypes;
                    dsLeaveTypes.Dispose();
                }
                else
                {
                    Response.Clear();
                    Response.ContentType = "text/xml";
                    Response.Write("Fail");
                }
            }
            // Ends the response for every source, including one that matched no branch.
            Response.End();
        }
    }
}
