/*
 * Answers a request with an HTML fragment that describes leave allocations for one or more policy
 * periods passed in the query string. Page_Load reads the session's employee, language and date
 * format, then splits Details into "from,to,policyId" segments separated by '*'. It checks each
 * period against the validationDate range and the joining date; when a check fails it writes a
 * short token such as EmptyFail, DOJFail, Fail or Interven and ends the response. For each valid
 * segment, GetLeaveDetails prorates the policy's yearly days over the period into shared arrays
 * and dt_policy, and GenerateControls appends a table for it to sb_Emp. With Qo=1 the response is
 * instead the quota table from GenerateCurrentQuota, built from Session["Emp_Policy"].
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
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Text;

/// <summary> 
/// Masters_EmpLeave_Remote.
/// </summary>
public partial class Masters_EmpLeave_Remote : Base.BasePage
{

    #region Intialize.
    /// <summary>
    /// Page_Load.
    /// </summary>
    /// <param name="sender">sender.</param>
    /// <param name="e">e as EventArgs.</param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first; the resource manager is then built from the language name
        // held in session, which names a resource set in App_GlobalResources.
        base.Page_Load(sender, e);
        String gstrLSRid = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(gstrLSRid, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        try
        {
            // A missing or non-numeric EmpAutoID sends the caller to the index page.
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        }
        catch (Exception ex)
        {
            Response.Redirect("../index.aspx");
            Response.Write(ex.ToString());
        }
        string Details = "", validationDate = "";
        // Details and validationDate must both be present and non-empty, otherwise an empty
        // response ends processing; DOJDate is read only in this branch.
        if (Request.QueryString["Details"] != null && Request.QueryString["Details"] != "" && Request.QueryString["validationDate"] != null && Request.QueryString["validationDate"] != "")
        {
            Details = Request.QueryString["Details"].ToString();
            validationDate = Request.QueryString["validationDate"].ToString();
            strDOJDate = Request.QueryString["DOJDate"].ToString();
        }
        else
        {
            Response.Clear();
            Response.End();
        }

        // The literal "undefined" is answered with EmptyFail, and the MappedPolicy marker is
        // echoed back unchanged; each ends the request.
        if (Details == "undefined")
        {
            Response.Clear();
            Response.Write("EmptyFail");
            Response.End();
        }
        else if (Details == "MappedPolicy@~%")
        {
            Response.Clear();
            Response.Write("MappedPolicy@~%");
            Response.End();
        }

        // dt_policy is recreated with its five columns before any segment is processed, so the
        // rows added by GetLeaveDetails start from an empty table.
        dt_policy = null;
        dt_policy = new DataTable();
        Datatable_creation();

        char[] gChangeDelimiters = { '*' };
        char[] gChangeDelimiters_Comma = { ',' };
        // Details holds segments such as "01/04/2016,30/06/2016,3*01/07/2016,31/03/2017,5", and
        // each one is split on commas into from date, to date and policy id.
        string[] gArrayRecord_PolicyDetails = Details.Split(gChangeDelimiters);
        string[] fromdate = new string[10];
        string[] todate = new string[10];

        // The first pass keeps the raw from and to strings by segment index for the overlap check
        // further down; any segment missing a date ends the request with EmptyFail.
        for (int i = 0; i < gArrayRecord_PolicyDetails.Length; i++)
        {
            string[] Str = gArrayRecord_PolicyDetails[i].ToString().Split(gChangeDelimiters_Comma);
            if (Str[0] != "" && Str[1] != "")
            {
                fromdate[i] = Str[0];
                todate[i] = Str[1];
            }
            else
            {
                Response.Clear();
                Response.Write("EmptyFail");
                Response.End();
            }
        }

        // Dates in the query string follow the session's MDateFormat and go through DateConvertion
        // before parsing.
        gstrDateFormat = Session["MDateFormat"].ToString();

        strDOJDate = objCommon.DateConvertion(gstrDateFormat, strDOJDate);

        // Requires DOJDate in the query string; DateTime.Parse throws if, after conversion, it is
        // neither empty nor a valid date.
        DateTime DOJDate = strDOJDate != "" ? DateTime.Parse(strDOJDate) : DateTime.MinValue;
        
        // The second pass validates each period and builds its output. days is the whole-day span
        // from the from date to the to date, e.g. 1 Apr to 30 Jun gives 90.
        for (int i = 0; i < gArrayRecord_PolicyDetails.Length; i++)
        {
            string[] Str = gArrayRecord_PolicyDetails[i].ToString().Split(gChangeDelimiters_Comma);
            PolicyId = Convert.ToInt32(Str[2]);
            if (Str[0] != "" && Str[1] != "")
            {
                string ValidationDate = Str[0];
                string ValidationDate_To = Str[1];

                ValidationDate = objCommon.DateConvertion(gstrDateFormat, Str[0]);
                ValidationDate_To = objCommon.DateConvertion(gstrDateFormat, Str[1]);

                DateTime result1 = Convert.ToDateTime(ValidationDate);
                DateTime result2 = Convert.ToDateTime(ValidationDate_To);

                days = DateDiff(result1, result2);

                // validationDate is two dates joined by '*', parsed directly without
                // DateConvertion; they bound the allowed range.
                string[] strvaldate = validationDate.Split("*".ToCharArray());

                var dDate1 = strvaldate[0];
                var dDate2 = strvaldate[1];

                DateTime startDate = Convert.ToDateTime(dDate1);
                DateTime endDate = Convert.ToDateTime(dDate2);

                // The from date must lie within startDate..endDate, both ends inclusive, since a
                // zero-day difference passes.
                TimeSpan dtst = result1.Subtract(startDate);
                TimeSpan dted = endDate.Subtract(result1);
                int dysst = dtst.Days;
                int dyset = dted.Days;
                bool bolSatrt = true, bolEnd = true;

                if (dysst < 0) bolSatrt = false;
                if (dyset < 0) bolSatrt = false;

                //Comparing Policy Start End Dates
                var todte = result2.Subtract(startDate);
                // The to date must also lie within the range and must not come before the from
                // date; any negative day count clears bolEnd. TimeSpan.Days truncates, so a gap of
                // less than a day counts as zero.
                int todts = todte.Days;
                var decandt = endDate.Subtract(result2);
                int decands = decandt.Days;
                if (todts < 0) bolEnd = false;
                if (decands < 0) bolEnd = false;

                var fromtte = result2.Subtract(result1);
                int frmdt = fromtte.Days;
                if (frmdt < 0) bolEnd = false;

                
                // A joining date later than the period start fails with DOJFail; joining on the
                // start day itself passes.
                if (strDOJDate != "")
                {
                    if (DOJDate > result1) //Date of Joining 23/08/2016 - Policy Start 22/08/2016
                    {
                        Response.Clear();
                        Response.Write("DOJFail");
                        Response.End();
                    }
                }





                // After the checks pass, the policy rows are loaded and one table is appended for
                // this segment, so sb_Emp grows in segment order.
                if (!bolSatrt || !bolEnd)
                {
                    Response.Clear();
                    Response.Write("Fail");
                    Response.End();
                }
                GetLeaveDetails(PolicyId);
                GenerateControls();
            }
            else
            {
                Response.Clear();
                Response.Write("Failure");
                Response.End();
            }
        }

        // The third pass requires each segment to start and end strictly after the previous
        // segment's to date. For example, a period starting 01/07 after one ending 30/06 passes,
        // while one starting on 30/06 gives Interven. Only adjacent pairs are compared.
        for (int intCnt = 0; intCnt < gArrayRecord_PolicyDetails.Length; intCnt++)
        {
            if (intCnt > 0)
            {
                string strPrvFromdate = fromdate[intCnt - 1];
                string strPrvTodate = todate[intCnt - 1];
                string strCrtFrmdate = fromdate[intCnt];
                string strCrtTodate = todate[intCnt];

                DateTime prvFromDate = DateTime.Parse(objCommon.DateConvertion(gstrDateFormat, strPrvFromdate));
                DateTime prvTodate = DateTime.Parse(objCommon.DateConvertion(gstrDateFormat, strPrvTodate));
                DateTime crtFrmDate = DateTime.Parse(objCommon.DateConvertion(gstrDateFormat, strCrtFrmdate));
                DateTime crtTodate = DateTime.Parse(objCommon.DateConvertion(gstrDateFormat, strCrtTodate));
                
                if ((crtFrmDate > prvFromDate && crtFrmDate > prvTodate) && (crtTodate > prvFromDate && crtTodate > prvTodate))
                {
                }
                else
                {
                    Response.Clear();
                    Response.Write("Interven");
                    Response.End();
                }

            }

        }


        // Qo=1 returns the quota table in place of the policy tables; otherwise sb_Emp is written.
        if (Request.QueryString["Qo"] != null)
        {
            if (Convert.ToString(Request.QueryString["Qo"]) == "1")
            {
                GenerateCurrentQuota();
                Response.Clear();
                Response.Write(sb.ToString());
                Response.End();
            }
        }

        Response.Clear();
        Response.Write(sb_Emp.ToString());
        Response.End();
    }

    /// <summary>
    /// Builds one row per distinct leave type in Session["Emp_Policy"]. Each row shows MaxDays
    /// summed across all periods of that type, minus Leave_Taken from GetCurrentLeaveQuota for the
    /// employee in Session["ModifiyEmployeeID"]; e.g. 23 + 8 = 31 with 5 taken shows 26. A type
    /// with no quota row or a null LeaveType is skipped, and a null Leave_Taken shows the full sum.
    /// </summary>
    private void GenerateCurrentQuota()
    {
        sb.Append("<table class='table das-table1 TableWidth1'>");
        sb.Append("<tr>");
        sb.Append("<th class='empheader pull-left-button' colspan=2>");
        sb.Append("<b>" + rm.GetString("btn_Leave_Quota", ci) + "</b>");
        sb.Append("</th></tr>");
        DataTable dtk = new DataTable();
        dtk = (DataTable)Session["Emp_Policy"];
        DataTable NonDuplicateTable = new DataTable();
        NonDuplicateTable = dtk.DefaultView.ToTable(true, "LeaveTypeId");
        DataTable tbl;
        for (int i = 0; i < NonDuplicateTable.Rows.Count; i++)
        {
            int leaveTypeID = Convert.ToInt16(NonDuplicateTable.Rows[i][0]);
            // The row filter narrows the default view to one type before ToTable copies it, so
            // Compute sums only that type.
            dtk.DefaultView.RowFilter = " LeaveTypeId=" + NonDuplicateTable.Rows[i][0];
            tbl = dtk.DefaultView.ToTable();
            double maxDays = 0;
            maxDays = Convert.ToDouble(tbl.Compute("Sum(MaxDays)", "1=1"));
            DataSet ds = new DataSet();
            ds = objEmployee.GetCurrentLeaveQuota(Convert.ToInt32(Session["ModifiyEmployeeID"]), leaveTypeID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["LeaveType"] != DBNull.Value)
                {
                    sb.Append("<tr><td>" + ds.Tables[0].Rows[0]["LeaveType"].ToString() + "</td>");
                    if (ds.Tables[0].Rows[0]["Leave_Taken"] != DBNull.Value)
                    {
                        double CurrentQuota = 0;
                        CurrentQuota = maxDays - Convert.ToDouble(ds.Tables[0].Rows[0]["Leave_Taken"]);
                        sb.Append("<td>" + Convert.ToString(CurrentQuota) + "</td></tr>");
                    }
                    else
                    {
                        sb.Append("<td>" + maxDays + "</td></tr>");
                    }
                }
            }
        }

        sb.Append("</table>");
    }

    /// <summary>
    /// Loads the leave types for the current policy and prorates each yearly allowance by days:
    /// e.g. 30 yearly days over a 90-day period gives 30/365*90 ≈ 7.40, rounded to 7. Math.Round on
    /// a decimal rounds halves to even.
    /// </summary>
    private void GetLeaveDetails(int policyID)
    {
        DataSet ds_policies = new DataSet();
        ds_policies = objEmployee.select_EmpLeavePolicyDetails(PolicyId);
        if (ds_policies != null)
        {
            if (ds_policies.Tables[0].Rows.Count > 0)
            {
                PolName = ds_policies.Tables[0].Rows[0]["PolicyName"].ToString();
                // rows and the LeaveType, LeaveType_Id and MaxDays arrays are overwritten for each
                // policy, and GenerateControls reads them right after; the arrays hold 50 entries.
                rows = ds_policies.Tables[0].Rows.Count;
                for (int i = 0; i < rows; i++)
                {
                    LeaveType[i] = ds_policies.Tables[0].Rows[i]["LeaveType"].ToString();
                    LeaveType_Id[i] = Convert.ToInt32(ds_policies.Tables[0].Rows[i]["LeaveType_Id"].ToString());
                    int maxdays_yearly = Convert.ToInt32(ds_policies.Tables[0].Rows[i]["MaxDays_applicable"]);
                    decimal yearValue = (decimal)maxdays_yearly / 365;
                    MaxDays[i] = Convert.ToString(Math.Round((days * yearValue), 0));

                    DataRow rowval = dt_policy.NewRow();
                    rowval["PolicyId"] = PolicyId;
                    rowval["LeaveTypeId"] = LeaveType_Id[i];
                    rowval["MaxDays"] = MaxDays[i];
                    rowval["EmployeeID"] = EmployeeID;
                    // nextId numbers the policy periods: all rows of one segment share a value,
                    // which advances after the segment, e.g. 1 then 2.
                    rowval["LeavePolicyValue"] = nextId;

                    dt_policy.Rows.Add(rowval);

                }
                nextId++;
                // The accumulated table is stored in session after each segment so that
                // GenerateCurrentQuota can read it.
                Session["Emp_Policy"] = dt_policy;

            }
            ds_policies.Dispose();
        }


    }

    /// <summary>
    /// Appends a table whose header spans rows columns and names the policy, followed by one cell
    /// per leave type showing its name and prorated days.
    /// </summary>
    private void GenerateControls()
    {
        sb_Emp.Append("<table id=\"tbl_emp\" class='table das-table1 TableWidth1' >");
        sb_Emp.Append("<tr>");
        sb_Emp.Append("<th class='empheader pull-left-button' colspan=" + rows + ">");
        sb_Emp.Append("<label>" + rm.GetString("LeavePermissionPolicy_PolicyName", ci) + "</label> : <b>" + PolName + "</b>");
        sb_Emp.Append("</th>");
        sb_Emp.Append("</tr>");
        sb_Emp.Append("<tr>");
        for (int i = 0; i < rows; i++)
        {
            sb_Emp.Append("<td>");
            sb_Emp.Append("<b>" + LeaveType[i].ToString() + "</b><br><br>");
            sb_Emp.Append(MaxDays[i].ToString() + "");
            sb_Emp.Append("</td>");
        }
        sb_Emp.Append("</tr>");


        sb_Emp.Append("</table>");
        sb_Emp.Append("<br/>");
    }

    /// <summary>
    /// Rounds the span between the two dates to a whole number of days; Convert.ToInt32 rounds
    /// halves to even, so 0.5 becomes 0. For dates at midnight the span is exact, e.g. 1 Apr to 30
    /// Jun is 90.
    /// </summary>
    private int DateDiff(DateTime startDate, DateTime endDate)
    {
        TimeSpan TS = new TimeSpan(endDate.Ticks - startDate.Ticks);
        int diff = Convert.ToInt32(TS.TotalDays);
        return diff;
    }

    /// <summary>
    /// The column order and types define the rows GetLeaveDetails adds; MaxDays is decimal, so the
    /// string assigned to it is converted when stored.
    /// </summary>
    private void Datatable_creation()
    {
        DataColumn dt_policyid = dt_policy.Columns.Add("PolicyId", typeof(int));
        DataColumn dt_LeavetypeId = dt_policy.Columns.Add("LeaveTypeId", typeof(int));
        DataColumn dt_MaxDays = dt_policy.Columns.Add("MaxDays", typeof(decimal));
        DataColumn dt_employeeid = dt_policy.Columns.Add("EmployeeID", typeof(int));
        DataColumn dt_leavepolicyvalue = dt_policy.Columns.Add("LeavePolicyValue", typeof(int));
    }
    #endregion
    #region Variables

    private ResourceManager rm;
    private CultureInfo ci;
    private DataTable dt_policy;
    EmployeeEventData objEmployee = new EmployeeEventData();
    private cls_Common objCommon = new cls_Common();
    /// <summary>
    /// Per-policy buffers filled by GetLeaveDetails; only the first rows entries are current.
    /// </summary>
    string[] LeaveType = new string[50];
    string[] MaxDays = new string[50];
    int[] LeaveType_Id = new int[50];
    int rows = 0;
    int PolicyId = 0;
    string PolName = "";
    string gstrDateFormat = "";
    String strDOJDate = "";
    /// <summary>
    /// Set for each segment before GetLeaveDetails reads it.
    /// </summary>
    int days = 0;
    int EmployeeID = 0;
    int nextId = 1;
    /// <summary>
    /// sb collects the quota table and sb_Emp the policy tables; Page_Load writes out one of the
    /// two at the end.
    /// </summary>
    StringBuilder sb = new StringBuilder();
    StringBuilder sb_Emp = new StringBuilder();
    #endregion

}
