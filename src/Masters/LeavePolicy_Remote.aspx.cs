/*
 * Builds the HTML fragment for one leave-policy row in response to a query-string request.
 * Page_Load reads the row number, policy ID and name plus the employee filters, then asks
 * objEmployee.ValidateLeavePolicyByFilters whether the policy matches them. On no match it writes
 * the text "LeavePolicyNotExists". Otherwise GenerateControls writes a row with From and To date
 * inputs, a Delete button and a hidden policy ID. In both cases the response then ends. The
 * resource manager must be set up before GenerateControls runs, because the button caption comes
 * from it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using ESS.classes;
using TimeWatch.UsersAudit;
using Base;
using System.Resources;
using System.Globalization;

public class Masters_LeavePolicy_Remote : Base.BasePage
{
    #region Declarations
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    private EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// PolicyID, Policy and controlID are filled from the query string in Page_Load and read later
    /// by GenerateControls.
    /// </summary>
    int PolicyID;
    string Policy;
    int controlID;
    ResourceManager rm;
    CultureInfo ci;
    #endregion

    protected override void Page_Load(object sender, EventArgs e)
    {
        GC.Collect();
        base.Page_Load(sender, e);
        string myStr = System.Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language is the resource base name, so the Delete caption follows
        // the user's language.
        rm = new ResourceManager(myStr, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // The whole branch runs only when controlID, Id and Policy are all present and non-empty.
        if (Request.QueryString["controlID"] != null && Request.QueryString["controlID"] != "" && Request.QueryString["Id"] != null && Request.QueryString["Id"] != "" && Request.QueryString["Policy"] != null && Request.QueryString["Policy"] != "")
        {
            controlID = Convert.ToInt32(Request.QueryString["controlID"].ToString());
            PolicyID = Convert.ToInt32(Request.QueryString["Id"].ToString());
            Policy = Request.QueryString["Policy"].ToString();
            string Gender = Request.QueryString["Gender"].ToString();
            int Religion = Convert.ToInt32(Request.QueryString["Religion"].ToString());
            int EmployeeCategory = Convert.ToInt32(Request.QueryString["EmployeeCategory"].ToString());
            int EmployeeType = Convert.ToInt32(Request.QueryString["EmployeeType"].ToString());
            int Count = objEmployee.ValidateLeavePolicyByFilters(EmployeeCategory, EmployeeType, Gender, Religion, PolicyID);
            // A zero count sends a plain sentinel string instead of markup, which the caller can
            // test for.
            if (Count == 0)
            {
                Response.Write("LeavePolicyNotExists");
                Response.End();
            }
            else
            {
                GenerateControls();
            }
        }
    }
    void GenerateControls()
    {


        // Clearing the buffer drops any earlier page output, so the response holds only this
        // fragment.
        Response.Clear();
        string strCreatedDiv = "";
        // Each element ID ends with controlID so several rows can share one page; for example,
        // controlID 3 gives txt_From3, txt_To3, Del_Button3 and div_3.
        strCreatedDiv += "<div id='tbl_LeavePolicy" + controlID + "'>";
        strCreatedDiv += "<div class='row'>";
        // The policy name comes from the query string and is HTML-encoded before it goes into the
        // markup.
        strCreatedDiv += "<div class='col-md-2'>" + HttpUtility.HtmlEncode(Policy);
        strCreatedDiv += "</div>";
        strCreatedDiv += "<div class='col-md-3'>";
        // The date picker gets the session's date format and this input's ID, and the blur handler
        // passes the input to assign_hidden_policy.
        strCreatedDiv += "<input type='text' ID='txt_From" + controlID + "' style='margin-bottom:15px' Class='form-control' placeholder='From Date' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='10' onselect=\"javascript:return DynamicDatePicker('" + System.Convert.ToString(Session["IDateFormat"]) + "','txt_From" + controlID + "');\" onmouseover=\"javascript:return DynamicDatePicker('" + System.Convert.ToString(Session["IDateFormat"]) + "','txt_From" + controlID + "');\" onblur=\"javascript:return assign_hidden_policy(this);\"/>";
        strCreatedDiv += "</div>";
        strCreatedDiv += "<div class='col-md-3'>";
        strCreatedDiv += "<input type='text' ID='txt_To" + controlID + "' Class='form-control' style='margin-bottom:15px' placeholder='To Date' onpaste='return false' ondrop='return false' oncut='return false' EnableViewState='true' runat='server' MaxLength='10' onselect=\"javascript:return DynamicDatePicker('" + System.Convert.ToString(Session["IDateFormat"]) + "','txt_To" + controlID + "');\" onmouseover=\"javascript:return DynamicDatePicker('" + System.Convert.ToString(Session["IDateFormat"]) + "','txt_To" + controlID + "');\" onblur=\"javascript:return assign_hidden_policy(this);\"/>";
        strCreatedDiv += "</div>";
        strCreatedDiv += "<div class='col-md-4'>";
        // The hidden div_ element stores PolicyID, so client script can tell which policy the row
        // belongs to.
        strCreatedDiv += "<input style='margin-bottom: 15px;' Class=\"btn save-btn fa-trash\" id=\"Del_Button" + controlID + "\" type=\"submit\" value=\"" + rm.GetString("btn_Delete", ci) + "\" runat=\"server\" OnClick=\"javascript:return removeRowAdd(" + controlID + ",this);\"/><div runat='server' id='div_" + controlID + "' style='display:none'>" + PolicyID + "</div>";
        strCreatedDiv += "</div>";
        strCreatedDiv += "</div>";
        strCreatedDiv += "</div>";

        Response.Write(strCreatedDiv);
        // Ending the response stops further page processing, so nothing is added after the
        // fragment.
        Response.End();
    }
}
