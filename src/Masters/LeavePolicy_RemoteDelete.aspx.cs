/*
 * Answers a request with a bare number instead of a rendered page. When EmpID and both
 * leave-policy dates are present and non-empty in the query string, the dates are converted with
 * the session's date format and passed with the employee id to the employee data layer, and the
 * count it returns is written; otherwise 0 is written.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;

public class Masters_LeavePolicy_RemoteDelete : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region global declaration

    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    YearClosureEventdata objYearClosureEventdata = new YearClosureEventdata();
    private int intEmpId;
    private string gstrDateFormat;
    /// <summary>
    /// Stays 0 unless the employee check runs, so a request missing any parameter writes 0.
    /// </summary>
    private int mappedCount = 0;
    #endregion global declaration

    #region Page load event

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Request.QueryString["EmpID"] != null && Request.QueryString["LeavePolicyFromDate"] != null && Request.QueryString["LeavePolicyToDate"] != null
         && Request.QueryString["EmpID"].ToString() != string.Empty && Request.QueryString["LeavePolicyFromDate"].ToString() != string.Empty
         && Request.QueryString["LeavePolicyToDate"].ToString() != string.Empty)
        {
            intEmpId = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
            string dtFromDate = Request.QueryString["LeavePolicyFromDate"].ToString();
            string dtToDate = Request.QueryString["LeavePolicyToDate"].ToString();

            // Both query-string dates go through DateConvertion with this session format before
            // they reach the data layer.
            gstrDateFormat = Session["MDateFormat"].ToString();

            dtFromDate = objCommon.DateConvertion(gstrDateFormat, dtFromDate);
            dtToDate = objCommon.DateConvertion(gstrDateFormat, dtToDate);

            Response.Clear();

            mappedCount = objEmployee.CheckLeaveAndPermissionIsExistsWhileDeleteEmpLeavePolicy(intEmpId, dtFromDate, dtToDate);

        }
        else
            mappedCount = 0;

        // Clearing first and ending afterward leaves the number as the whole response body, with
        // no page markup after it.
        Response.Clear();
        Response.Write(mappedCount);
        Response.End();
    }
    #endregion Page load event
}
