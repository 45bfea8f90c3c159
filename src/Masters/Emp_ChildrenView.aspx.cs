/*
 * Serves an HTML fragment listing an employee's children rather than a full page. On first load,
 * Page_Load reads EmpID from the query string. GetChildrenDetails copies each row's Name and DOB
 * into the parallel arrays and sets rows. GenerateControls then builds read-only labels from those
 * arrays and writes them as the whole response. Captions come from a resource set named by the
 * session's active language, and a missing or empty EmpID ends the response with the text Fail.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using System.Resources;
using System.Globalization;
using System.Threading;
using BusinessAccessLayer;
using System.Reflection;

public partial class Masters_Emp_ChildrenView : Base.BasePage
{
    private ResourceManager rm;
    private CultureInfo ci;
    private int empID;
    private EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Parallel arrays indexed by result row; only the first rows entries are filled and read.
    /// </summary>
    private string[] children_name = new string[100];
    private string[] children_DOB = new string[100];
    private int rows = 0;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string Alang = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(Alang, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        if (!IsPostBack)
        {
            if ((Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != ""))
            {
                empID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());

                GetChildrenDetails(empID);
                GenerateControls();
            }
            else
            {
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
    }

    private void GetChildrenDetails(int empID)
    {
        // An EmpID of 0 skips the query, leaving rows at 0, so the output is only the empty
        // container div.
        if (empID != 0)
        {
            DataSet ds = new DataSet();

            ds = objEmployee.select_ChildrenDetails(empID);
            rows = ds.Tables[0].Rows.Count;

            for (int i = 0; i < rows; i++)
            {
                children_name[i] = ds.Tables[0].Rows[i]["Name"].ToString();
                children_DOB[i] = ds.Tables[0].Rows[i]["DOB"].ToString();
            }
        }
    }

    private void GenerateControls()
    {
        
        Response.Clear();

        string name="";
        string DOB="";

        int cnt1 = rows;
        StringBuilder sb = new StringBuilder();
        
        sb.Append("<div id=\"tbl_children\" style='color:#5D5D5D'>");
        for (int i = 0; i < cnt1; i++)
        {
            string dateValue1 = "";

            #region DOB

            // An empty DOB leaves the date cell blank; otherwise it is parsed and reformatted with
            // the session's MDateFormat pattern.
            if (children_DOB[i].ToString() != "")
            {
                dateValue1 = Convert.ToDateTime(children_DOB[i].ToString()).ToString(Session["MDateFormat"].ToString());
            }
            name = "txt_ChName" + i;
            DOB = "txt_ChildDOB" + i;

            // Captions are numbered from 1, so row 0 is labelled as child 1.
            int j = i+1;

            sb.Append("<div class='row'>");

            sb.Append("<div class='col-md-2'>");
            sb.Append(rm.GetString("Caption_Child", ci) + j + rm.GetString("OrgLevels_CompDetails_Name", ci) +"</div> <div class='col-md-3'> <label class='form-control'>"+ HttpUtility.HtmlEncode(children_name[i].ToString()) +"</label>");
            sb.Append("</div><div class='col-md-1'></div>");

            sb.Append("<div class='col-md-2'>");
            sb.Append(rm.GetString("Caption_Child", ci) + j + rm.GetString("Caption_DOB", ci) +"</div> <div class='col-md-3'><label class='form-control'> "+HttpUtility.HtmlEncode(dateValue1) +"</label>");
            sb.Append("</div>");

            sb.Append("</div>");



            #endregion DOB
        }
        sb.Append("</div>");
        // Ending the response keeps any page markup from following the fragment.
        Response.Write(sb);
        Response.End();

    }

}
