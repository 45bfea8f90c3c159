/*
 * Answers a lookup request with plain text rather than a rendered page. Page_Load takes the EmpId
 * query value and passes it to GetEmployeeName, which runs the search with the current session's
 * values and writes either the employee's id and name or an error message before ending the
 * response.
 */
using System.Data;
using System;

public partial class Transactions_EmpName_ShiftExchange : Base.BasePage
    {
       private ManualEntryEventData obj = new ManualEntryEventData();
       private string EmpId;
        private string EmpCode;
        private string EmpName;
        string data;

        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);

            // A missing or empty EmpId gets an empty body, which is cleared and ended before any
            // lookup runs.
            if (Request.QueryString["EmpId"] != null && Request.QueryString["EmpId"] != "")
            {
                EmpCode = Convert.ToString(Request.QueryString["EmpId"]);
                GetEmployeeName(EmpCode);
            }
            else
            {
                Response.Clear();
                Response.End();
            }
        }

        private void GetEmployeeName(string EmpCode)
        {
            DataSet ds = new DataSet();
            // The session values are sent along with the code, and both empty strings are passed
            // exactly as given.
            ds = obj.SelectEmpName(Convert.ToInt32(Session["EmpAutoId"]), EmpCode, Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), "", Convert.ToInt32(Session["parentLevelId"]), "");
            if (ds != null)
            {
                // Only the first row of the first table is read.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    EmpId = Convert.ToString(ds.Tables[0].Rows[0]["Employee_Id"]);
                    EmpName = Convert.ToString(ds.Tables[0].Rows[0]["Employee Name"]);
                    // The ",~," separator splits the id from the name, so id 12 with name A gives
                    // "12,~,A".
                    data = EmpId + ",~," + EmpName ;
                    Response.Clear();
                    Response.Write(data);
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
      
    }
