/*
 * Answers an AJAX request on first load with the employees available for a leave application,
 * written as XML. The parent level ID comes from "ParentLevelID" when set, and is then copied to
 * "LeaveParentLevelID" so later requests without it reuse the last value. A zero ID writes "Fail",
 * and an exception writes its message.
 */
using System;
using System.Data;
using Base;
using Common;
using System.Web;

public partial class Transactions_AjaxEmployeeForLeaveApplication : BasePage
{
    private DataSet dsEmployees = new DataSet();
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    private int DaysForSuccessive = 0;

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!IsPostBack)
        {
            try
            {
                int parentLevelID;

                // A missing key makes Convert.ToInt32 return 0, which leads to the "Fail" branch.
                if (Session["ParentLevelID"] == null)
                {
                    parentLevelID = Convert.ToInt32(Session["LeaveParentLevelID"]);
                }
                else
                {
                    parentLevelID = Convert.ToInt32(Session["ParentLevelID"]);
                    Session["LeaveParentLevelID"] = Convert.ToInt32(Session["ParentLevelID"]);
                }

                if (parentLevelID != 0)
                {
                    Rpt_Common ObjRpt_Common = new Rpt_Common();
                    string reportingTeam = "";
                    if (parentLevelID != 0)
                    {
                        reportingTeam = ObjRpt_Common.getNodes(parentLevelID, Convert.ToString(Session["LevelRights"]));
                    }

                    // Session["GradeLevel"] is dereferenced directly, so a missing value throws
                    // and the catch writes the exception message.
                    dsEmployees = objLeaveApplicationEventData.GetEmployeeForLeaveApplication(Convert.ToInt32(Session["EmpAutoId"]), reportingTeam, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), parentLevelID);
                    DaysForSuccessive = objLeaveApplicationEventData.GetSuccessiveDaysCount(parentLevelID);

                    if (dsEmployees.Tables.Count > 0)
                    {
                        Session["DaysForSuccessive"] = DaysForSuccessive;
                        // Renaming the table makes each row serialize as a Details element; when
                        // there are no rows, nothing is written and the response stays empty.
                        dsEmployees.Tables[0].TableName = "Details";
                        if (dsEmployees.Tables["Details"].Rows.Count > 0)
                        {
                            Response.Clear();
                            Response.ContentType = "text/xml";
                            Response.Write(dsEmployees.GetXml());
                            dsEmployees.Dispose();
                        }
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
                Response.Write(ex.Message);
            }
            // Ending here stops the page's own markup from following the XML or text.
            Response.End();
        }
    }
}
