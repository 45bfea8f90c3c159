/*
 * Edits an existing leave encashment. On every request, the page reads the employee, leave type
 * and encashment id from the query string, loads the stored day count and the employee's remaining
 * leave, and adds the stored days back into that remaining figure. Only the first load fills the
 * labels, text boxes and hidden fields, while the localized alert strings are registered for
 * client script on each request. Save checks the new count against the remaining figure and
 * against zero, applies the difference to the year-closure leave balance, rewrites the encashment
 * row, and then alerts and returns to the encashment list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Web;
using System.Web.Profile;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Security.Principal;

public class Transactions_TA_UI_Transaction_EncashmentModify : Base.BasePage
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Error;
    protected HtmlInputHidden hdnRemainingNoOfDays;
    protected HtmlInputHidden hdnNumberOfDays;
    protected Label lbl_Code;
    protected Label lbl_EmpCode;
    protected Label lbl_Name;
    protected Label lbl_EmpName;
    protected HtmlGenericControl divEmployees;
    protected Label lbl_LeaveType;
    protected Label lblLeaveTypeData;
    protected Label lbl_Nodays;
    protected Label lblRemainingNoOfDaysData;
    protected Label lbl_Numberofdaysapp;
    protected TextBox txt_Numberofdays;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RangeValidator RangeValidator1;
    protected Label lbl_Reason;
    protected TextBox txtReason;
    protected LinkButton btn_Save;
    protected LinkButton btn_Back;
    protected ValidationSummary ValidationSummary1;

    /// <summary>
    /// Resource manager named by the session's active language, read together with ci by
    /// LoadStrings and every alert.
    /// </summary>
    ResourceManager rm;
    int MonthType;
    DataSet ds_RemainigNoLeaves = new DataSet();
    private readonly LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    private readonly EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    EncashmentEventData ObjEncashmentEventData = new EncashmentEventData();
    int intEmpId = 0;
    int intLeaveTypeId;
    int intEncashmentId = 0;
    string strLeaveTypeName;
    string strEmployeeCodeId;
    string strEmployeeName;
    /// <summary>
    /// This field and dRemainingLeaves are set in Page_Load on every request, including the
    /// postback that runs btn_Save_Click, so Save compares against values just read from the
    /// database.
    /// </summary>
    double dNumberOfDays;
    double dRemainingLeaves;
    CultureInfo ci;
    protected new DefaultProfile Profile
    {
        get { return (DefaultProfile)(Context.Profile); }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)(Context.ApplicationInstance); }
    }
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        var strsessionValLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strsessionValLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture; 
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        string strSetAlert = "";
        strSetAlert += "<script language='javascript'>";
        strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        // The five localized messages are passed as arguments in this fixed order, so any change
        // here has to keep SetAlertMessages' parameter order.
        strSetAlert += "SetAlertMessages('" + rm.GetString("Alert_DayEmpty", ci) + "','" + rm.GetString("Alert_ReasonShouldNotbeEmpty", ci) + "','" + rm.GetString("Alert_NumberOfDaysAppliedShouldbelesserthanRemainingnumberofDays", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','"+rm.GetString("Alert_NumberOfDaysenteredisnotvalid", ci)+"');";
        strSetAlert += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strSetAlert);

        // An empty EmployeeId or LeaveTypeId, or the "-Select-" placeholder, skips all loading, so
        // the ids and day counts keep their defaults of 0.
        if (Request.QueryString["EmployeeId"].ToString() == "" || Request.QueryString["LeaveTypeId"].ToString() == "" || Request.QueryString["LeaveTypeId"].ToString() == "-Select-")
        {
            lbl_Error.Text = "";
        }
        else
        {
            intEmpId = Convert.ToInt32(Request.QueryString["EmployeeId"]);
            intLeaveTypeId = Convert.ToInt32(Request.QueryString["LeaveTypeId"]);
            strLeaveTypeName = Request.QueryString["LeaveTypeName"];
            strEmployeeCodeId = Request.QueryString["EmployeeCodeId"];
            strEmployeeName = Request.QueryString["EmployeeName"];
            // A missing EncashmentId converts to 0 because Convert.ToInt32 on a null string
            // returns 0.
            intEncashmentId = Convert.ToInt32(Request.QueryString["EncashmentId"]);
            // The days cashed so far, as the encashment stores them.
            DataSet dsEncashment = ObjEncashmentEventData.SelectEncashmentDetails(intEncashmentId);
            // With no encashment row, the stored day count is taken as 0.
            dNumberOfDays = dsEncashment.Tables[0].Rows.Count > 0 ? Convert.ToDouble(dsEncashment.Tables[0].Rows[0]["No_Of_Days"]) : 0;
            dRemainingLeaves = 0;

            // REMAINING LEAVES
             ds_RemainigNoLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeave(Convert.ToString(intEmpId), intLeaveTypeId);
            // The days already held by this encashment go back into the pool while it is edited.
            // For example, a balance of 4 with 3 stored allows up to 7. With no balance row the
            // figure is 0, so any positive entry fails Save's check.
            dRemainingLeaves = ds_RemainigNoLeaves.Tables[0].Rows.Count > 0 ? (Convert.ToDouble(ds_RemainigNoLeaves.Tables[0].Rows[0]["RemainingNoOfLeaves"]) + dNumberOfDays) : 0;

            // Filling only on the first load keeps the user's typed count and reason across
            // postbacks.
            if (!IsPostBack)
            {
                lbl_EmpCode.Text = HttpUtility.HtmlEncode(strEmployeeCodeId);
                lbl_EmpName.Text = HttpUtility.HtmlEncode(strEmployeeName);
                lblLeaveTypeData.Text = HttpUtility.HtmlEncode(strLeaveTypeName);
                lblRemainingNoOfDaysData.Text = Convert.ToString(dRemainingLeaves);
                hdnRemainingNoOfDays.Value = Convert.ToString(dRemainingLeaves);
                txt_Numberofdays.Text = Convert.ToString(dNumberOfDays);
                // Keeps the originally stored count in the page next to the editable box.
                hdnNumberOfDays.Value = Convert.ToString(( dNumberOfDays));
                txtReason.Text = Request.QueryString["Reason"];
            }
        }

    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_Encashment", ci);
        lbl_Code.Text = rm.GetString("Ecashmnent_Empcode", ci);
        lbl_LeaveType.Text  = rm.GetString("lbl_leavetype", ci);
        lbl_Name.Text  = rm.GetString("email_EmployeeName", ci);
        lbl_Nodays.Text = rm.GetString("Encashment_Remainingdays", ci);
        lbl_Numberofdaysapp.Text = rm.GetString("Encashment_Nodaysapplied", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Encashment_Nodaysapplied", ci); 
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            var hdnRemainingNoOfDaysValue = dRemainingLeaves;
            var txtNumberofdaysValue = Convert.ToDouble(txt_Numberofdays.Text);
            // The bound is inclusive, so a count exactly equal to the remaining days is accepted.
            if (txtNumberofdaysValue > hdnRemainingNoOfDaysValue)
            {
                Message(rm.GetString("Alert_NumberofDaysappliedshouldlesserthanremainingleaves", ci));
                return;
            }

            if (txtNumberofdaysValue <= 0)
            {
                Message(rm.GetString("Msg_NumberofDaysappliedshouldbegreaterthanzero", ci));
                return;
            }
              double  year_closer_val = 0;
            // Both branches reduce to new count minus stored count. For example, stored 3 and new
            // 5 gives 2, new 1 gives -2, and an equal count gives 0, so the balance moves only by
            // the change.
            if (dNumberOfDays > txtNumberofdaysValue || dNumberOfDays < txtNumberofdaysValue)
            {
                year_closer_val = txtNumberofdaysValue - dNumberOfDays;
            }
            else if (dNumberOfDays == txtNumberofdaysValue)
            {
                year_closer_val = 0;
            }
            try
            {
                // The balance change is applied before the encashment row is rewritten. If either
                // call throws, the exception text is written to the response and execution
                // continues below, so the success alert and redirect are still registered.
                objLeaveApplicationEventData.updateYearclosureEncashment(intEmpId.ToString(), year_closer_val, intLeaveTypeId);
                ObjEncashmentEventData.UpdateEncashmentDetails(intEncashmentId, Convert.ToDouble(txtNumberofdaysValue), txtReason.Text);
            }
            catch (Exception ex)
            {
               Response.Write(ex.ToString());
            }
          // Clears the displayed fields before the alert, which then replaces the page with the
          // list.
          lbl_EmpCode.Text = "";
            lbl_EmpName.Text = "";
            hdnRemainingNoOfDays.Value = "";
            txt_Numberofdays.Text = "";
            String msg = "";
            msg += "<script language='javascript'>";
            msg += "alert('" + rm.GetString("Alert_EncashmentApplicationUpdatedSuccessfully", ci) + "');";
            msg += "location.replace('TA_UI_Transaction_Encashment.aspx');";
            msg += "</script>";
            // Uses a key distinct from "SetAlertMessages" and "setScript", so this script is
            // registered alongside those rather than being dropped as a duplicate key.
            Page.RegisterStartupScript("AlertEncashMod99623866", msg);

        }
        catch
        {
        }
    }
 
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        // Returns to the encashment list without touching the balance or the encashment row.
        Response.Redirect("TA_UI_Transaction_Encashment.aspx");
    }

    /// <summary>
    /// Shows the text as a browser alert once the page loads. All calls share the key "setScript",
    /// so only the first registration in a request is emitted, and Save returns right after each
    /// call.
    /// </summary>
    private void Message(string messageContent)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript = strScript + "alert('" + messageContent + "');";
        strScript = strScript + " </script>";
        RegisterStartupScript("setScript", strScript);
    }
}
