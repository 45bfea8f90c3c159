/*
 * Builds and returns an HTML fragment of name and date-of-birth input rows for an employee's
 * children, written straight to the response in place of the page. On first load it reads EmpID
 * and No from the query string, fills two parallel arrays with stored children through
 * GetChildrenDetails, and then GenerateControls emits No rows. Stored children fill the first rows
 * and the remaining rows are blank. Captions come from resources for the session's active
 * language, and missing parameters return the plain text "Fail".
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Data.SqlClient;
using System.Text;


public partial class Masters_Emp_ChildrenModify : Base.BasePage
{
    /// <summary>
    /// Created on every Page_Load, before GenerateControls reads captions through it.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private int empID;
    /// <summary>
    /// Number of row pairs to emit, which can be more or fewer than the stored children.
    /// </summary>
    private int No;
    /// <summary>
    /// Count of stored children; it stays 0 when empID is 0, so every row comes out blank.
    /// </summary>
    int rows = 0;
    EmployeeEventData objEmployee = new EmployeeEventData();

    /// <summary>
    /// These arrays are parallel: a child's name and date of birth share the same index.
    /// </summary>
    string[] children_name = new string[100];
    string[] children_DOB = new string[100];
    protected override void Page_Load(object sender, EventArgs e)
    {

        base.Page_Load(sender, e);
        string CurrentLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        //Create instance of ResourceManager to read resource string
        //from the global resources of the active language
        rm = new ResourceManager(CurrentLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        //keep the client information like culture name and ui culture
        ci = Thread.CurrentThread.CurrentCulture;
        if (!IsPostBack)
        {

            // Both parameters must be present and non-empty; Convert.ToInt32 throws on non-numeric
            // text.
            if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != "" && Request.QueryString["No"] != null && Request.QueryString["No"] != "")
            {
                empID = Convert.ToInt32(Request.QueryString["EmpID"]);
                No = Convert.ToInt32(Request.QueryString["No"]);
                GetChildrenDetails(empID);
                GenerateControls();
            }
            else
            {
                // Response.End stops the page, so the client receives only "Fail".
                Response.Clear();
                Response.Write("Fail");
                Response.End();
            }
        }
    }

    private void GetChildrenDetails(int empID)
    {
        if (empID != 0)
        {
            DataSet ds = new DataSet();
            ds = objEmployee.select_ChildrenDetails(empID);
            // Only table 0 of the returned DataSet is read, using its "Name" and "DOB" columns.
            rows = ds.Tables[0].Rows.Count;
            for (int i = 0; i < rows; i++)
            {

                children_name[i] = Convert.ToString(ds.Tables[0].Rows[i]["Name"]);
                children_DOB[i] = Convert.ToString(ds.Tables[0].Rows[i]["DOB"]);
            }
        }
    }
    /// <summary>
    /// For each i from 0 to No-1 it emits the ids txt_ChName{i} and txt_ChildDOB{i} with 1-based
    /// captions; for example, No=3 and rows=1 gives one filled row followed by two blank ones.
    /// </summary>
    private void GenerateControls()
    {
        Response.Clear();
        String id_name = "";
        String id_dob = "";
        StringBuilder str = new StringBuilder();
        str.Append(@"<div id=""tbl_children"" style='color:#5D5D5D'>");
        for (int i = 0; i < No; i++)
        {
            id_name = "txt_ChName" +i;
            id_dob = "txt_ChildDOB" +i;
            int sno = i + 1;
            // Only positions that have a stored child get value attributes.
            if (i < rows)
            {
                string dob = "";
                if (Convert.ToString(children_DOB[i]) != "")
                {
                    // The stored date is parsed under the current culture and reformatted with the
                    // session's MDateFormat; an empty DOB leaves the field blank.
                    dob = Convert.ToDateTime(Convert.ToString(children_DOB[i])).ToString(Convert.ToString(Session["MDateFormat"]));
                }
                str.Append("<div class='row form-group'>");
                str.Append("<div class='col-md-2'>");
                // The name is HTML-encoded before it goes into the value attribute.
                str.Append(rm.GetString("Caption_Child", ci) + sno + rm.GetString("OrgLevels_CompDetails_Name", ci) + @"</div> <div class='col-md-3'><INPUT value='" + HttpUtility.HtmlEncode(Convert.ToString(children_name[i])) + @"' type='Text' class='form-control' ID='" + id_name + @"' onkeypress=""return character_only(event,this)"" onchange=""javascript:return assign_hiddenModify('1');"">");
                str.Append(@"</div><div class='col-md-1'></div>");
                str.Append("<div class='col-md-2'>");
                // The date picker receives the session's IDateFormat and this input's id.
                str.Append(rm.GetString("Caption_Child", ci) + sno + rm.GetString("Caption_DOB", ci) + @"</div> <div class='col-md-3'> <INPUT value='" + dob + @"' type='Text' class='form-control' onmouseover=""javascript:return DynamicDatePicker('" + Convert.ToString(Session["IDateFormat"]) + @"','" + id_dob + @"');"" runat ='Server'  ID='" + id_dob + @"' onkeypress=""return key_press_nokey(event)"" onpaste=""return false"" onblur=""javascript:assign_hiddenModify(this);"">");

                str.Append(@"</div>");
                str.Append(@"</div>");
            }
            else
            {
                str.Append("<div class='row form-group'>");
                str.Append("<div class='col-md-2'>");
                str.Append(rm.GetString("Caption_Child", ci) + sno + rm.GetString("OrgLevels_CompDetails_Name", ci) + @"</div> <div class='col-md-3'><INPUT type='Text' class='form-control' ID='" + id_name + @"' onkeypress=""return character_only(event,this)"" onchange=""javascript:return assign_hiddenModify('1');"">");
                str.Append(@"</div><div class='col-md-1'></div>");
                str.Append("<div class='col-md-2'>");
                str.Append(rm.GetString("Caption_Child", ci) + sno + rm.GetString("Caption_DOB", ci) + @"</div> <div class='col-md-3'> <INPUT type='Text' class='form-control' runat ='Server'  ID='" + id_dob + @"' onkeypress=""return key_press_nokey(event)"" onpaste=""return false"" onmouseover=""javascript:return DynamicDatePicker('" + Convert.ToString(Session["IDateFormat"]) + @"','" + id_dob + @"');"" onblur=""javascript:return assign_hiddenModify(this);"">");

                str.Append(@"</div>");
                str.Append(@"</div>");
            }

        }
        str.Append("</div>");

        // Ending the response prevents the page's own markup from being appended after the
        // fragment.
        Response.Write(str);
        Response.End();
    }
}
