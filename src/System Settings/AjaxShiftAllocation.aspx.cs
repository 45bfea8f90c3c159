/*
 * On first request, reads the signed-in employee id from session and the target employee id and
 * mode from the query string, then either records an insert using the employee's looked-up code
 * and name, or records a delete; errors are silently discarded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Base;
using BusinessAccessLayer;
using System.Xml.Serialization;

public partial class System_Settings_AjaxShiftAllocation : BasePage
{
    string EmpCode = "";
    string EmpName = "";
    string Mode = "";
    int Empid = 0;

    int loginEmployeeId = 0;
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if(!Page.IsPostBack)
        {
            if (Session["EmpAutoID"] != null)
            {
                loginEmployeeId = int.Parse(Session["EmpAutoID"].ToString());
            }

            // A missing EmpId throws here before Mode is read.
            Empid = Convert.ToInt32(Request.QueryString["EmpId"].ToString());
            Mode = Request.QueryString["Mode"].ToString();
        }

        // Fields reset on every request, so on a postback Mode stays empty and neither branch
        // runs.
        if(Mode =="Insert")
        {
            InsertEmpDetails();
        }

        if(Mode =="Delete")
        {
            DeleteEmpDetails();
        }

    }


    public void InsertEmpDetails()
    {
		DataSet objDs = new DataSet();
        try
        {

			objDs = obj.GetEmployee(Empid);
			
			// An empty result throws here, and the catch below skips the insert.
			EmpCode = objDs.Tables[0].Rows[0]["Employee_Code_Id"].ToString();
			EmpName = objDs.Tables[0].Rows[0]["Employee Name"].ToString();
			obj.InsertEmpDetails(Empid, EmpCode, EmpName, loginEmployeeId);
		
		}
        catch
        {

        }
    }



    public void DeleteEmpDetails()
    {
        try
        {
            
			obj.DeleteEmpDetails(Empid,loginEmployeeId);
		}
        catch
        {

        }
    }
}
