/*
 * Answers a request for spouse input fields with a bare HTML fragment instead of a full page. On
 * first load, Page_Load reads EmpID and No from the query string. GetSpouseDetails loads the
 * employee's stored spouse records into position-indexed arrays and sets rows. GenerateControls
 * then writes No rows of name and date-of-birth inputs, prefilling the first rows from those
 * arrays and leaving the rest empty. The response is ended so nothing else is sent.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BusinessAccessLayer;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Text;


public partial class Masters_Emp_SpouseModify : Base.BasePage,System.Web.SessionState.IRequiresSessionState
{
    private ResourceManager rm;
    private CultureInfo ci;
    private EmployeeEventData objEmployee = new EmployeeEventData();
    int empID;
    /// <summary>
    /// spouse_name and spouse_DOB share indexes, so slot i of each comes from stored record i; rows
    /// counts how many slots GetSpouseDetails filled.
    /// </summary>
    private string[] spouse_name = new string[100];
    private string[] spouse_DOB = new string[100];
    int rows = 0;
    /// <summary>
    /// No is the number of input rows to render, which can be more than rows.
    /// </summary>
    int No;

    /// <summary>
    /// Page_Load event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The resource set is named by the session's active language, so captions follow the
        // user's chosen language rather than the thread culture held in ci.
        base.Page_Load(sender, e); string currCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(currCulture, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        if (!IsPostBack)
        {
            // Both EmpID and No must be present and non-empty, or the caller receives the plain
            // text "Fail" instead of markup. Convert.ToInt32 throws on non-numeric values.
            if ((Request.QueryString["EmpID"] != null) && (Request.QueryString["EmpID"] != "") && (Request.QueryString["No"] != null) && (Request.QueryString["No"] != ""))
            {
                empID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
                No = Convert.ToInt32(Request.QueryString["No"].ToString());
                GetSpouseDetails(empID);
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
    private void GetSpouseDetails(int empID)
    {
        // An empID of 0 loads nothing, so rows stays 0 and GenerateControls renders every row
        // empty.
        if (empID != 0)// not equal to new
        {
            DataSet dsqual = new DataSet();
            dsqual = objEmployee.select_SpouseDetails(empID);
            rows = dsqual.Tables[0].Rows.Count;
            for (int i = 0; i < rows; i++)
            {
                spouse_name[i] = dsqual.Tables[0].Rows[i]["Name"].ToString();
                spouse_DOB[i] = dsqual.Tables[0].Rows[i]["DOB"].ToString();
            }
           
        }
    }
    void GenerateControls()
    {

         Response.Clear();
             String Name = "";
             String Dob = "";
             StringBuilder sb = new StringBuilder();
             sb.Append("<div id=\"tbl_spouse\" style='color:#5D5D5D'>");
             for (int i = 0; i < No; i++)
            {
                Name = "txt_SpName" + i;
                Dob = "txt_SpouseDOB" + i;
               
                int j = i + 1;
               
                // Only indexes below rows are prefilled. For example, with rows=1 and No=3, index
                // 0 shows the stored spouse and indexes 1 and 2 render blank.
                if (i < rows)
                {String date_ = "";
                // A blank stored DOB leaves the field empty. Otherwise it is parsed and
                // reformatted with the session's MDateFormat.
                if (spouse_DOB[i].ToString() != "")
                   {
                       date_ = Convert.ToDateTime(spouse_DOB[i].ToString()).ToString(Session["MDateFormat"].ToString());
                   }

                    sb.Append("<div class='row form-group'>");
                    // j makes the captions one-based, so index 0 is labelled with 1. The stored
                    // name is HTML-encoded before it is placed in the value attribute.
                    sb.Append("<div class='col-md-2'>"); sb.Append(rm.GetString("Caption_Spouse", ci) + j + rm.GetString("OrgLevels_CompDetails_Name",ci)+"</div> <div class='col-md-3'><INPUT value='"+HttpUtility.HtmlEncode(spouse_name[i].ToString())+"' type='Text' class='form-control' ID='"+Name+"' onkeypress=\"return character_only(event,this)\" onchange=\"javascript:return assign_hiddenModify_spouse('1');\">");
                    sb.Append("</div><div class='col-md-1'></div>");
                    // Input IDs end in the row index, for example txt_SpouseDOB2, and the date
                    // picker uses the session's IDateFormat.
                    sb.Append("<div class='col-md-2'>"); sb.Append(rm.GetString("Caption_Spouse", ci) + j + rm.GetString("Caption_DOB", ci) + "</div> <div class='col-md-3'> <INPUT value='" + date_ + "' type='Text' class='form-control' runat ='Server'  ID='" + Dob + "' onmouseover=\"javascript:return DynamicDatePicker('" + Convert.ToString(Session["IDateFormat"]) + "','" + Dob + "');\" onkeypress=\"return key_press_nokey(event)\" onpaste=\"return false\" onchange=\"javascript:assign_hiddenModify_spouse(this);\">");
                    sb.Append("</div>");
                    sb.Append("</div>");
                }
                else
                {
                    sb.Append("<div class='row form-group'>");
                    sb.Append("<div class='col-md-2'>");sb.Append(rm.GetString("Caption_Spouse", ci) + j + rm.GetString("OrgLevels_CompDetails_Name", ci) + "</div> <div class='col-md-3'><INPUT type='Text' class='form-control' ID='" + Name + "' onkeypress=\"return character_only(event,this)\" onchange=\"javascript:return assign_hiddenModify_spouse('1');\">");
                    sb.Append("</div><div class='col-md-1'></div>");
                    sb.Append("<div class='col-md-2'>"); sb.Append(rm.GetString("Caption_Spouse", ci) + j + rm.GetString("Caption_DOB", ci) + "</div> <div class='col-md-3'> <INPUT type='Text' class='form-control' runat ='Server'  ID='" + Dob + "' onkeypress=\"return key_press_nokey(event)\" onpaste=\"return false\" onmouseover=\"javascript:return DynamicDatePicker('" + Convert.ToString(Session["IDateFormat"]) + "','" + Dob + "');\" onchange=\"javascript:return assign_hiddenModify_spouse(this);\">");
                    sb.Append("</div>");
                    sb.Append("</div>");
                }

             }
             sb.Append("</div>");
            // Response.End stops further page processing, so only this fragment reaches the
            // client.
            Response.Write(sb);
            Response.End();
    }
    
}
