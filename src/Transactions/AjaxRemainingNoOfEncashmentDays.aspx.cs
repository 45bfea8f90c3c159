/*
 * Answers an AJAX request with an employee's remaining leave balance for one leave type, written
 * as XML. Page_Load checks the EmpId and leaveTypeId query values and the caller's session rights,
 * then asks LeaveApplicationEventData for the balance. It writes the DataSet's XML, or plain
 * "Fail" when input is missing, access is refused or no row comes back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DALDataAccessLayer;
using BusinessAccessLayer;

public partial class Transactions_AjaxRemainingNoOfEncashmentDays : Base.BasePage
{
    DataSet ds_RemainigNoLeaves = new DataSet();

    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // Get remaining number of leaves of the employee

        if (Request.QueryString["EmpId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "" && Request.QueryString["leaveTypeId"].ToString() != "-Select-")
        {
            int iEmpCode = Convert.ToInt32(Request.QueryString["EmpId"]);
            // Only SuperAdmin and special rights choose the employee on the encashment page; anyone else asks for their own, and another employee's id is answered as nothing found.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["HasSpecialRights"]) != "True" && iEmpCode != Convert.ToInt32(Session["EmpAutoId"]))
            {
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write("Fail");
                // Ending the response here keeps the balance lookup below from running for a
                // refused caller.
                Response.End();
            }
            int iLeaveType = Convert.ToInt32(Request.QueryString["leaveTypeId"]);
            ds_RemainigNoLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeave(Convert.ToString(iEmpCode), iLeaveType);

            // Only the first table's row count decides between the XML and "Fail".
            if (ds_RemainigNoLeaves.Tables[0].Rows.Count > 0)
            {
                Response.Clear();
                Response.ContentType = "text/xml";
                Response.Write(ds_RemainigNoLeaves.GetXml());
                ds_RemainigNoLeaves.Dispose();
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
            Response.Write("Fail");
            Response.End();
        }

        // This one End closes both branches above.
        Response.End();

    }
}
