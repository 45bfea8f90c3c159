/*
 * Serves a page's background requests. When the query string carries a type, it writes an HTML
 * fragment for one employee's leave policies and ends the response instead of rendering the page.
 * If the year check returns a positive value, it sends a read-only table. Otherwise type 1 returns
 * editable rows for the assigned policies plus their leave-type details. Type 2 checks a newly
 * chosen policy against the employee's filters and returns one new empty row. Fragments are split
 * by "~#~" into HTML, a row counter and, for type 1, the policies' dates. Session["Rowcount"]
 * carries the next row number from a type 1 call to later type 2 calls, so ids like txt_From{n}
 * keep counting up.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Masters_LeavePolicy_RemoteModify : Base.BasePage
{
    EmployeeEventData objEmployee = new EmployeeEventData();
    YearClosureEventdata objYearClosureEventdata = new YearClosureEventdata();

    /// <summary>
    /// Taken from the query string's EmpID; stays 0 when that is missing.
    /// </summary>
    private int EmpID;
    cls_Common objCommon = new cls_Common();
    /// <summary>
    /// This and strPolicyName are filled only by a type 2 request and used only by newPolicy.
    /// </summary>
    private int intPolicyID;
    private string strPolicyName;
    /// <summary>
    /// Both are set on every load before any fragment is built, because button and header texts are
    /// looked up through them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Row counter for element ids in GenerateControls and newPolicy; the detail loops use a local
    /// i instead.
    /// </summary>
    private int i;
    /// <summary>
    /// Collects each policy as "from,to,id", joined by "*", and becomes the last part of the type 1
    /// response.
    /// </summary>
    private string strdata = "";

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        GC.Collect();

        // To display LabelText depending on Language
        string currentculture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language, so labels follow the user's
        // language.
        rm = new ResourceManager(currentculture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Without a type, nothing is written here and the page renders normally.
        if (Request.QueryString["type"] == null || Request.QueryString["type"] == string.Empty)
        { }
        else
        {
            int iRetValue = 0;
            if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != string.Empty)
            {
                EmpID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
            }
            // If the staff as been selected check the year as been closed or not 
            iRetValue = objYearClosureEventdata.CheckYearClosed(EmpID);
            // A positive result sends only the read-only view, whatever the type.
            if (iRetValue > 0)
            {
                GenerateControlsMappedPolicy();
            }
            else
            {
                // A type that is not a number throws here.
                int type = Convert.ToInt32(Request.QueryString["type"].ToString());
                // Discards anything already buffered, so the response holds only the fragment.
                Response.Clear();
                if (type == 2)
                {
                    // EmpID, PolicyId and PolicyName must all be non-empty; otherwise no fragment
                    // is written and the page goes on to render. Gender, Religion,
                    // EmployeeCategory and EmployeeType are read without checks, so they must be
                    // present too.
                    if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != string.Empty && Request.QueryString["PolicyId"] != null && Request.QueryString["PolicyId"] != string.Empty && Request.QueryString["PolicyName"] != null && Request.QueryString["PolicyName"] != string.Empty)
                    {
                        EmpID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
                        intPolicyID = Convert.ToInt32(Request.QueryString["PolicyId"].ToString());
                        strPolicyName = Convert.ToString(Request.QueryString["PolicyName"].ToString());
                        string strGender = Request.QueryString["Gender"].ToString();
                        int intReligion = Convert.ToInt32(Request.QueryString["Religion"].ToString());
                        int intEmployeeCategory = Convert.ToInt32(Request.QueryString["EmployeeCategory"].ToString());
                        int intEmployeeType = Convert.ToInt32(Request.QueryString["EmployeeType"].ToString());

                        // A result of 0 means the chosen policy does not fit the employee's
                        // category, type, gender and religion, and the client gets the text
                        // "LeavePolicyNotExists" instead of a row.
                        int validateMsg = objEmployee.ValidateLeavePolicyByFilters(intEmployeeCategory, intEmployeeType, strGender, intReligion, intPolicyID);
                        if (validateMsg == 0)
                        {
                            // Response.End stops the request by throwing ThreadAbortException, so
                            // nothing after it runs.
                            Response.Write("LeavePolicyNotExists"); Response.End();
                        }
                        else
                        {
                            newPolicy();
                        }
                    }
                }

                // Not reached for type 2 once a fragment was written, because Response.End has
                // already ended the request.
                if (type == 1)
                {
                    if (Request.QueryString["EmpID"] != null && Request.QueryString["EmpID"] != string.Empty)
                    {
                        EmpID = Convert.ToInt32(Request.QueryString["EmpID"].ToString());
                        GenerateControls();
                    }
                }
            }

        }
    }

    /// <summary>
    /// Builds the type 1 fragment in two parts: an editable row per assigned policy, then the
    /// leave-type tables. It writes the result with the row counter and date list appended.
    /// </summary>
    private void GenerateControls()
    {
        // Data display

        DataSet dsEmployeeLeave = new DataSet();
        dsEmployeeLeave = objEmployee.select_EmpLeavepolicyDetails(EmpID);
        // Definition
        string strText = "";
        // If the table is not null
        if (dsEmployeeLeave != null)
        {
            DataTable dtLeaveEmp = new DataTable();
            dtLeaveEmp = dsEmployeeLeave.Tables[0];
            // With no policies, nothing is added and Session["Rowcount"] keeps its earlier value.
            if (dtLeaveEmp.Rows.Count > 0)
            {
                this.Session["Rowcount"] = dtLeaveEmp.Rows.Count;
                // Numbering starts at 1 and ends one past the last row. For example, three
                // policies give txt_From1 to txt_From3 and leave Session["Rowcount"] at 4.
                i = 1;
                foreach (DataRow row in dtLeaveEmp.Rows)
                {
                    string strEmpNo = EmpID.ToString();
                    string strLeavePolicyId = row["LeavePolicy_Id"].ToString();
                    string strPoilcyName = row["PolicyName"].ToString();
                    // The overlap check below receives the dates in the server's default format;
                    // the MDateFormat display format is applied only afterwards.
                    string strFromdate = Convert.ToDateTime(row["FromDate"].ToString()).ToString();
                    string strToDate = Convert.ToDateTime(row["ToDate"].ToString()).ToString();
                    int iRetVal = 0;
                    // A positive count means leave or permission already exists in the policy's
                    // period.
                    iRetVal = objEmployee.CheckLeaveAndPermissionIsExistsWhileDeleteEmpLeavePolicy(EmpID, strFromdate, strToDate);
                   
                    strFromdate = Convert.ToDateTime(row["FromDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());
                    strToDate = Convert.ToDateTime(row["ToDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());
                    
                    // Each row's wrapper id ends in its policy id.
                    strText = strText + "<div id='tbl_LeavePolicy" + strLeavePolicyId + "'>";
                    // Policy Name
                    strText = strText + "<div class='row form-group'><div class='col-md-2'>" + HttpUtility.HtmlEncode(strPoilcyName) + "</div>";
                    //From Date
                    strText += "<div class='col-md-3'>";
                    // The field's value is the display date. Both the date picker and the blur
                    // handler receive the field's id, txt_From{i}.
                    strText += "<input type='text' value ='" + strFromdate + "' ID='txt_From" + i + "' Class='form-control' " +
                        "onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='10' placeholder='From Date' onmouseover=\"javascript:return DynamicDatePicker('"
                    + Convert.ToString(this.Session["IDateFormat"]) + "','txt_From" + i + "');\" onblur=\"javascript:return assign_hidden_policy_Mod(this);\"/>";
                    strText += "</div>";
                    //To Date
                    strText += "<div class='col-md-3'>";
                    strText += "<input type='text' value ='" + strToDate + "' ID='txt_To" + i + "' Class='form-control' " +
                    "onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='10' placeholder='To Date' onmouseover=\"javascript:return DynamicDatePicker('" + Convert.ToString(this.Session["IDateFormat"])
                            + "','txt_To" + i + "');\" onblur=\"javascript:return assign_hidden_policy_Mod(this);\"/>";
                    strText += "</div>";
                    // Delete Button
                    string style = Request.Browser.Browser.ToLower().Contains("firefox") ? "style=\"margin-top:0px;\"" : string.Empty;

                    // A policy with leave or permission in its period gets a disabled delete
                    // button wired to removeRow. Otherwise the button is enabled and wired to
                    // removeRowModify. Both keep the policy id in a hidden div_{i}.
                    if(iRetVal>0)
                    {
                        strText = strText + "<div class='col-md-3 pull-left-button'><input Class=\"btn save-btn\" id=\"Del_Button" + i + "\" type=\"button\" disabled value=\"" + rm.GetString("btn_Delete", ci) + "\" runat=\"server\" OnClick=\"javascript:return removeRow(" + strLeavePolicyId + ",this, " + strEmpNo + ");\"" + style + "/><div runat='server' id='div_" + i + "' style='display:none' >" + strLeavePolicyId + "</div></div>";
                    }
                    else
                    {
                        strText = strText + "<div class='col-md-3 pull-left-button'><input Class=\"btn save-btn\" id=\"Del_Button" + i + "\" type=\"button\" value=\"" + rm.GetString("btn_Delete", ci) + "\" runat=\"server\" OnClick=\"javascript:return removeRowModify(" + strLeavePolicyId + ",this, " + strEmpNo + ");\"" + style + "/><div runat='server' id='div_" + i + "' style='display:none'>" + strLeavePolicyId + "</div></div>";
                    }

                    strText = strText + "</div></div>";
                    i++;
                }
                this.Session["Rowcount"] = i;

                // A second pass over the same rows builds strdata. For example, two policies give
                // "F1,T1,id1*F2,T2,id2", with the dates in MDateFormat.
                foreach (DataRow row in dtLeaveEmp.Rows)
                {
                    string strDataFrom = Convert.ToDateTime(row["FromDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());
                    string strDataTo = Convert.ToDateTime(row["ToDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());
                    if (strdata == "")
                    {
                        strdata = strdata + strDataFrom + "," + strDataTo + "," + row["LeavePolicy_Id"].ToString();
                    }
                    else
                    {
                        strdata = strdata + "*" + strDataFrom + "," + strDataTo + "," + row["LeavePolicy_Id"].ToString();
                    }
                }
            }
            dsEmployeeLeave.Dispose();
        }

        // Data display Leave Details

        DataSet dsEmployeeLeaveDetail = new DataSet();
        dsEmployeeLeaveDetail = objEmployee.select_EmpLeavepolicyLeaveDetails(EmpID);
        // If the table is not null
        if (dsEmployeeLeaveDetail != null)
        {
            DataTable dtLeaveEmpDetails = new DataTable();
            dtLeaveEmpDetails = dsEmployeeLeaveDetail.Tables[0];
            if (dsEmployeeLeaveDetail.Tables[0].Rows.Count > 0)
            {
                strText += "<div id='div_LeavePolicydetails'><table id='tbl_LeavePolicydetails' class='table das-table1 TableWidth1'>";

                // This local i shadows the row-counter field. It holds the Emp_LeavePolicyId of
                // the previous detail row, and is 0 before the first.
                int i = 0;
                // Every header's colspan is the total number of detail rows across all policies.
                int j = dtLeaveEmpDetails.Rows.Count;
                foreach (DataRow row1 in dtLeaveEmpDetails.Rows)
                {

                    string strPoilcyName = HttpUtility.HtmlEncode(row1["PolicyName"].ToString());
                    if (i == 0)
                    {
                        strText = strText + "<tr><th class='empheader pull-left-button' colspan=" + j + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("LeavePermissionPolicy_PolicyName", ci) + "</label> : <b>" + strPoilcyName + "</b></th></tr><tr>";
                    }

                    // When the id changes, the current table is closed and a new one opened, its
                    // id ending in the previous policy's id. Rows of one policy must come
                    // together, or that policy is split across several tables.
                    if (i != 0 && i != Convert.ToInt32(row1["Emp_LeavePolicyId"]))
                    {
                        strText = strText + "</tr></table><br/><table id='tbl_LeavePolicydetails" + i + "' class='table das-table1 TableWidth1'><tr><th class='empheader pull-left-button' colspan=" + j + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("LeavePermissionPolicy_PolicyName", ci) + "</label> : <b>" + strPoilcyName + "</b></th></tr><tr>";
                    }
                    // With the same id, the leave type becomes another cell of the same row;
                    // otherwise i moves to the new id.
                    if (i != 0 && i == Convert.ToInt32(row1["Emp_LeavePolicyId"]))
                    {

                    }
                    else
                    {
                        i = Convert.ToInt32(row1["Emp_LeavePolicyId"]);
                    }
                    string strLeaveType = row1["LeaveType"].ToString();
                    string strNoOfDays = row1["No_Of_Days"].ToString();
                    strText = strText + "<td><b>" + strLeaveType + "</b><br>";
                    strText = strText + "<br>" + strNoOfDays + "</td>";
                }
                // The counter and date parts are added only when detail rows exist; with none, the
                // response holds just the HTML.
                strText = (strText + "</tr></table></div><br/> ~#~") + this.Session["Rowcount"];
                strText = strText + "~#~" + strdata;//*..,..,..
            }


            dsEmployeeLeaveDetail.Dispose();
        }

        // Send to page
        Response.Write(strText);
        Response.End();

    }

    /// <summary>
    /// Builds one empty row for the policy chosen in a type 2 request, numbered one past
    /// Session["Rowcount"]. It stores that number back, so each further call gets the next id.
    /// </summary>
    private void newPolicy()
    {
        // Data display
        i = Convert.ToInt32(this.Session["Rowcount"]);
        // For example, a Session["Rowcount"] of 4 gives txt_From5 and txt_To5, and the session
        // then holds 5.
        i++;
        string strText = "";

        strText = strText + "<div id='tbl_LeavePolicynew" + intPolicyID + "'>";
        // Policy Name
        strText = strText + "<div class='row form-group'><div class='col-md-2'>" + HttpUtility.HtmlEncode(strPolicyName) + "</div>";
        // From Date
        strText += "<div class='col-md-3'>";
        strText += "<input type='text' Style='word-wrap: break-word;'  ID='txt_From" + i + "' Class='form-control' " +
            "onpaste='return false' EnableViewState='true' runat='server' MaxLength='10' onmouseover=\"javascript:return DynamicDatePicker('"
            + Convert.ToString(this.Session["IDateFormat"]) + "','txt_From" + i + "');\" placeholder='From Date' onblur=\"javascript:return assign_hidden_policy_Mod(this);\"/>";
        strText += "</div>";
        // To Date
        strText += "<div class='col-md-3'>";
        strText += "<input type='text'  ID='txt_To" + i + "' Class='form-control' " +
            "onpaste='return false' EnableViewState='true' runat='server' MaxLength='10' onmouseover=\"javascript:return DynamicDatePicker('" + Convert.ToString(this.Session["IDateFormat"])
                    + "','txt_To" + i + "');\" placeholder='To Date'  onblur=\"javascript:return assign_hidden_policy_Mod(this);\"/>";
        strText += "</div>";
        // Delete Button
        string style = Request.Browser.Browser.ToLower().Contains("firefox") ? "style=\"margin-top:-2px;\"" : string.Empty;
        // Unlike existing rows, the new row's delete button is always enabled and always calls
        // removeRow.
        strText = strText + "<div class='col-md-2'><input runat='server' Class=\"btn save-btn\" id=\"Del_Button" + i + "\" type=\"button\" value=\"" + rm.GetString("btn_Delete", ci) + "\" runat=\"server\" OnClick=\"javascript:return removeRow(" + intPolicyID + ",this," + EmpID + ");\"" + style + "/><div runat='server' id='div_" + i + "' style='display:none' >" + intPolicyID + "</div></div>";

        this.Session["Rowcount"] = i;

        // Send to page
        strText = strText + "</div ></div>~#~" + this.Session["Rowcount"];
        Response.Write(strText);
        Response.End();

    }

    /// <summary>
    /// Builds the read-only fragment: a plain table of assigned policies with their dates, then the
    /// same leave-type grouping as GenerateControls. The grouping is always written, even when
    /// empty.
    /// </summary>
    private void GenerateControlsMappedPolicy()
    {
        // Clear - Remove any content in the page
        Response.Clear();

        // Data display

        DataSet dsEmployeeLeave = new DataSet();
        dsEmployeeLeave = objEmployee.select_EmpLeavepolicyDetails(EmpID);
        //Datatable
        DataTable dtLeaveEmp = new DataTable();
        dtLeaveEmp = dsEmployeeLeave.Tables[0];

        //Table
        string strText = "";
        // The header texts come from the resources in the user's language.
        strText += "<table id='tbl_LeavePolicy'>";
        // Header
        strText = strText + "<tr><td class='ModuleHeadtd pull-left-button' width='30%'>" + rm.GetString("Employee_LeavePolicy", ci) + "</td>";
        strText = strText + "<td class='ModuleHeadtd' width='30%'>" + rm.GetString("email_FromDate", ci) + "</td>";
        strText = strText + "<td class='ModuleHeadtd' width='30%'>" + rm.GetString("email_ToDate", ci) + "</td></tr>";
        foreach (DataRow row in dtLeaveEmp.Rows)
        {
            string strPoilcyName = HttpUtility.HtmlEncode(row["PolicyName"].ToString());
            string strFromdate = Convert.ToDateTime(row["FromDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());
            string strToDate = Convert.ToDateTime(row["ToDate"].ToString()).ToString(this.Session["MDateFormat"].ToString());

            // Display
            strText = strText + "<tr><td class='td pull-left-button' width='30%'>" + strPoilcyName + "</td>";
            strText = strText + "<td class='td' width='30%'>" + strFromdate + "</td>";
            strText = strText + "<td class='td' width='30%'>" + strToDate + "</td></tr>";
        }

        strText += "</table >";
        dsEmployeeLeave.Dispose();

        // Data display Leave Details

        DataSet dsEmployeeLeaveDetail = new DataSet();
        dsEmployeeLeaveDetail = objEmployee.select_EmpLeavepolicyLeaveDetails(EmpID);
        //Datatable
        DataTable dtLeaveEmpDetails = new DataTable();
        dtLeaveEmpDetails = dsEmployeeLeaveDetail.Tables[0];

        
        //Table
        strText += "<div id='div_LeavePolicydetails'><table id='tbl_LeavePolicydetails' class='table das-table1 TableWidth1'>";

        // Same grouping as in GenerateControls: i holds the previous Emp_LeavePolicyId, and a
        // change opens a new table.
        int i = 0;
        int j = dtLeaveEmpDetails.Rows.Count;
        foreach (DataRow row1 in dtLeaveEmpDetails.Rows)
        {

            string strPoilcyName = HttpUtility.HtmlEncode(row1["PolicyName"].ToString());
            if (i == 0)
            {
                strText = strText + "<tr><th class='empheader pull-left-button' colspan=" + j + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" + strPoilcyName + "</b></th></tr><tr>";
            }

            if (i != 0 && i != Convert.ToInt32(row1["Emp_LeavePolicyId"]))
            {
                strText = strText + "</tr></table><br/><table id='tbl_LeavePolicydetails" + i + "' class='table das-table1 TableWidth1'><tr><th class='empheader pull-left-button' colspan=" + j + " style='padding:5px 10px 0px 10px'><label>" + rm.GetString("Caption_Policy", ci) + "</label> : <b>" + strPoilcyName + "</b></th></tr><tr>";
            }
            if (i != 0 && i == Convert.ToInt32(row1["Emp_LeavePolicyId"]))
            {

            }
            else
            {
                i = Convert.ToInt32(row1["Emp_LeavePolicyId"]);
            }
            string strLeaveType = row1["LeaveType"].ToString();
            string strNoOfDays = row1["No_Of_Days"].ToString();
            strText = strText + "<td class='td'><b>" + strLeaveType + "</b><br>";
            strText = strText + "<br>" + strNoOfDays + "</td>";
        }
        // The response then ends with "~#~MappedPolicy@~%" in place of a row counter, marking the
        // read-only view.
        strText += "</tr></table></div><br/>";

        // Send to Page
        Response.Write(strText + "~#~MappedPolicy@~%");
        Response.End();
    }
}
