/*
 * Serves an employee's leave policies as a bare HTML fragment instead of a normal page, but only
 * when the EmpID query value is given. Page_Load reads the id, the active-language resource
 * manager and the current culture into fields. GenerateControls then reads two data sets through
 * objEmployee. It writes one div of policy names with their from and to dates, then one table per
 * policy listing leave types with their day counts, and ends the response.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using System.Data.SqlClient;
using System.Text;
using System.Globalization;
using System.Resources;

public partial class Masters_LeavePolicy_RemoteView : Base.BasePage
{
    /// <summary>
    /// Data source for both queries in GenerateControls. The ci and rm fields below are set only in
    /// Page_Load and must be set before GenerateControls runs, because the table headers read them.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    CultureInfo ci;
    ResourceManager rm;
    private String source_Language;
    private int EmpID;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        // With no EmpID, nothing is written and the page renders normally. A value that is not a
        // number makes Convert.ToInt32 throw.
        if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != "")
        {
            EmpID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            GenerateControls();
        }
    }

    private void GenerateControls()
    {
        // Clear drops anything already buffered, so the response holds only this fragment. End at
        // the close of the method stops the rest of the page lifecycle.
        Response.Clear();
        DataSet dspolicy = new DataSet();
        dspolicy = objEmployee.select_EmpLeavepolicyDetails(EmpID);
        DataTable dt_policy = new DataTable();
        dt_policy = dspolicy.Tables[0];
        string str = "";
        str += "<div id='tbl_LeavePolicy'>";
        foreach (DataRow drp in dt_policy.Rows)
        {
            string policyname = HttpUtility.HtmlEncode(drp["PolicyName"].ToString());
            // Both dates are formatted with the session's MDateFormat pattern, so that session
            // value must be set or the ToString call on it throws.
            string from = Convert.ToDateTime(drp["FromDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            string to = Convert.ToDateTime(drp["ToDate"].ToString()).ToString(Session["MDateFormat"].ToString());
            str = str + "<div class='row form-group'><div class='col-md-2'>" + policyname + "</div>";
            str = str + "<div class='col-md-3'><label class='form-control'>" + from + "</label></div>";
            str = str + "<div class='col-md-3'><label class='form-control'>" + to + "</label></div></div>";
        }
        str += "</div>";
        dspolicy.Dispose();

        DataSet dsleavepolicy = new DataSet();
        dsleavepolicy = objEmployee.select_EmpLeavepolicyLeaveDetails(EmpID);
        DataTable dt_leavepolicy = new DataTable();
        dt_leavepolicy = dsleavepolicy.Tables[0];

        str += "<div id='div_LeavePolicydetails'><table id='tbl_LeavePolicydetails'class='table das-table1 TableWidth1'>";
        int EmpPolicyID = 0;
        // colspan is the count of all leave rows across every policy, not the count for one
        // policy.
        int columncount = dt_leavepolicy.Rows.Count;
        foreach (DataRow dr in dt_leavepolicy.Rows)
        {
            string PolicyName = HttpUtility.HtmlEncode(dr["PolicyName"].ToString());

            if (EmpPolicyID == 0)
            {
                str = str + "<tr><th class='empheader pull-left-button' colspan=" + columncount + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" + PolicyName + "</b></th></tr><tr>";
            }

            // Rows must arrive grouped by Emp_LeavePolicyId, because each change of id closes the
            // current table and opens a new one with its own header. For ids 5, 5, 7: the first
            // row writes the header and sets 5, the second only adds a cell, and the third closes
            // that table, opens one named with the previous id (tbl_LeavePolicydetails5) and then
            // sets 7.
            if (EmpPolicyID != 0 && EmpPolicyID != Convert.ToInt32(dr["Emp_LeavePolicyId"]))
            {
                str = str + "</tr></table><br/><table id='tbl_LeavePolicydetails" + EmpPolicyID + "' class='table das-table1 TableWidth1'><tr><th class='empheader pull-left-button' colspan=" + columncount + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" + PolicyName + "</b></th></tr><tr>";
            }
            if (EmpPolicyID == 0 || EmpPolicyID != Convert.ToInt32(dr["Emp_LeavePolicyId"]))
            {
                EmpPolicyID = Convert.ToInt32(dr["Emp_LeavePolicyId"]);
            }
            string leavetype = HttpUtility.HtmlEncode(dr["LeaveType"].ToString());
            string nofdays = HttpUtility.HtmlEncode(dr["No_Of_Days"].ToString());
            // Each leave type becomes one cell in the single row that follows the policy header,
            // so a policy's leave types sit side by side.
            str = str + "<td><b>" + leavetype + "</b><br>";
            str = str + "<br>" + nofdays + "</td>";
        }
        // With no leave rows, no header or cell is written and only these closing tags follow the
        // opening table.
        str += "</tr></table></div><br>";
        Response.Write(str);
        Response.End();

    }
}
