/*
 * Answers an AJAX request for an employee's compensatory-off days as XML. On the first load it
 * reads the employee id, year setting and end date from the query string, converts the date
 * through the session's date format, and asks LeaveApplicationEventData.GetCompOffDays for the
 * rows. Found rows go back as the DataSet's XML; an empty result, or an individual user asking
 * about another employee, gets the plain text "Fail".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;

using System.Web.Profile;


public class Transactions_AjaxLeaveCompOff : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Variables
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();
    protected HtmlForm form1;
    #endregion

    #region Properties
    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)this.Context.ApplicationInstance; } }
    #endregion

    #region Events
    /*******************************************************************************
    PURPOSE     :   This method execute on Page_Load.
    *******************************************************************************/
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            string leaveSource;
            int empId, ApplicationYearSetting;
            string dateFormat, todt;
            DataSet dsLeaves = new DataSet();
            Session["sessionLeaveTypes"] = null;
            leaveSource = Request.QueryString["leaveSource"];
            // A missing EmpId converts to 0, which later skips the lookup; a non-numeric one
            // throws.
            empId = Convert.ToInt32(Request.QueryString["EmpId"]);
            // An individual user applies for their own employee only: another employee's id is answered as nothing found.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True" && empId != Convert.ToInt32(Session["EmpAutoId"]))
            {
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
                // Ending the response here stops the page, so no data is looked up for the refused
                // id.
                Response.End();
            }
            ApplicationYearSetting = Convert.ToInt32(Request.QueryString["ApplicationYearsetting"]);
            dateFormat = Session["MDateFormat"].ToString();
            todt = objClassCommon.DateConvertion(dateFormat,Convert.ToString(Request.QueryString["ToDate"]));
            // Only the next line depends on this check; the lookup below runs even when no date
            // was given.
            if (todt != string.Empty)
                todt = DateTime.Parse(todt).ToShortDateString();
                if (leaveSource != "" && empId != 0)
                {
                    dsLeaves = objLeaveApplicationEventData.GetCompOffDays(empId, ApplicationYearSetting, todt);
                    // Renaming the first table makes each row appear as a Details element in the
                    // XML and lets the count below find it by that name.
                    dsLeaves.Tables[0].TableName = "Details";

                    if (dsLeaves.Tables["Details"].Rows.Count > 0)
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write(dsLeaves.GetXml());
                        dsLeaves.Dispose();
                    }
                    else
                    {
                        Response.Clear();
                        Response.ContentType = "text/xml";
                        Response.Write("Fail");
                    }
                }
            // Ends the response so the client receives only the XML or "Fail"; when leaveSource is
            // empty or empId is 0 nothing is written.
            Response.End();
        }
    }
    #endregion
}
