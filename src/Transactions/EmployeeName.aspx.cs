/*
 * Answers an employee-code lookup with plain text instead of a rendered page. Page_Load reads
 * EmpId, LevelId and an optional isFrom from the query string, turns LevelId and the session's
 * level rights into a level value, and passes them to GetEmployeeName. That method queries the
 * employee and clears the response, writes either "name,id" or "Invalid EmployeeCode", and ends
 * it. Before writing a match, it also stores a successive-days count in Session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public partial class Transactions_EmployeeName : Base.BasePage
{
    #region VariableDecleration
    private string EmpCode;
    private string EmpName;
    private string LevelId;
    private string level;
    private int employeeId;
    private ManualEntryEventData obj = new ManualEntryEventData();
    private int DaysForSuccessive = 0;
    private int NewLevelId = 0;
    private string isFrom = string.Empty;
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    #endregion
    #region EventAndMethods
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (Convert.ToString(Request.QueryString["EmpId"]) != "")
        {
            // EmpCode is kept as text; only LevelId is converted to a number.
            EmpCode = Convert.ToString(Request.QueryString["EmpId"]);
            LevelId = Convert.ToString(Request.QueryString["LevelId"]);


            if (Request.QueryString["isFrom"] != null )
            {
                isFrom = Request.QueryString["isFrom"].ToString();
            }
            Rpt_Common report = new Rpt_Common();
            level = report.getNodes(Convert.ToInt32(LevelId), Convert.ToString(Session["LevelRights"]));

            GetEmployeeName(EmpCode, level, isFrom);
        }
        else
        {
            // An empty EmpId ends the response with no body.
            Response.Clear();
            Response.End();
        }
    }

    /// <summary>
    /// This method is used to get employee name based on EmpCode.
    /// </summary>
    private void GetEmployeeName(string EmpCode, string level, string isFrom)
    {
        DataSet ds = new DataSet();
        ds = obj.SelectEmpName(Convert.ToInt32(Session["EmpAutoId"]), EmpCode, Convert.ToString(Session["UserGroupName"]), Convert.ToString(Session["GradeLevel"]), level, 0, isFrom);
        if (ds != null)
        {
            // Only the first row is read when several employees match.
            if (ds.Tables[0].Rows.Count > 0)
            {
                EmpName = Convert.ToString(ds.Tables[0].Rows[0]["Employee Name"]);
                employeeId = Convert.ToInt32(ds.Tables[0].Rows[0]["Employee_Id"]);
                NewLevelId = obj.GettingParentLevelidUsingEmpAutoID(employeeId);
                // The count comes from the matched employee's parent level, not the caller's
                // LevelId, and it is kept in Session.
                DaysForSuccessive = objLeaveApplicationEventData.GetSuccessiveDaysCount(NewLevelId);
                Session["DaysForSuccessive"] = DaysForSuccessive;
                Response.Clear();
                // The string on the left makes this plain concatenation, so "Jane Doe" with id 42
                // gives "Jane Doe,42".
                Response.Write(EmpName + ',' + employeeId);
                Response.End();
            }
            else
            {
                Response.Clear();
                Response.Write("Invalid EmployeeCode");
                Response.End();
            }
            ds.Dispose();
        }
    }
    #endregion
}
