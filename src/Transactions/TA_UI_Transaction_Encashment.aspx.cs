/*
 * Records an encashment of remaining leave days for an employee. On the first visit the page
 * checks the user's group name and the special-rights session flag. Admins get the employee
 * picker; everyone else is fixed to their own record, and the leave types are filled for them.
 * Picking a leave type loads its remaining balance into a visible box and a hidden field. Save
 * checks the request against a freshly fetched balance, updates the year-closure figure, inserts
 * the encashment row and reloads the page. Resource strings for the session language label the
 * controls and supply the client alert texts.
 */
#region NameSpaces
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
#endregion

/// <summary>
/// Implementing IRequiresSessionState gives every handler access to Session, which supplies
/// EmpAutoId, HasSpecialRights, the active language and the site map provider.
/// </summary>
public class Transactions_TA_UI_Transaction_Enchasement : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Error;
    protected UserControls_TA_uc_OrgLevelFilter_Updated TA_uc_OrgLevel_Filter1;
    protected PlaceHolder PlaceHolder1;
    protected Label lbl_EmployeeNames;
    protected DropDownList ddlEmployeeNames;
    protected LinkButton btnSearch;
    protected HtmlGenericControl divAdmin;
    protected Label lbl_Code;
    protected Label lbl_EmpCode;
    protected Label lbl_Name;
    protected Label lbl_EmpName;
    protected HtmlGenericControl divEmployees;
    protected Label lbl_LeaveType;
    protected DropDownList ddl_Leavetype;
    protected Label lbl_Nodays;
    protected TextBox txt_RemainingNoOfDays;
    protected Label lbl_Numberofdaysapp;
    protected TextBox txt_Numberofdays;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected RangeValidator RangeValidator1;
    protected Label lbl_Reason;
    protected TextBox txtReason;
    protected HtmlInputHidden hdnEmployeeId;
    protected HtmlInputHidden hdnRemainingNoOfDays;
    protected HtmlInputHidden hdnLeaveTypeId;
    protected LinkButton btn_Save;
    protected LinkButton btn_Back;
    protected ValidationSummary ValidationSummary1;

    /// <summary>
    /// These datasets and helper objects are rebuilt on each request because the page instance is
    /// new every time; nothing in them survives a postback.
    /// </summary>
    DataSet ds_LeaveType = new DataSet();
    DataSet ds_RemainigNoLeaves = new DataSet();
    DataSet ds_EmployeeGroupName = new DataSet();
    DataSet ds_EmployeeDetails = new DataSet();
    LeaveApplicationEventData obj = new LeaveApplicationEventData();
    EmployeeEventData objEmployeeEventData = new EmployeeEventData();
    EncashmentEventData ObjEncashmentEventData = new EncashmentEventData();
    string EmpId = "";
    cls_Common objClassCommon = new cls_Common();
    private ResourceManager rm;
    private CultureInfo ci;
    /// <summary>
    /// Assigned only in the first-visit branch of Page_Load, just before FillLeaveType reads it; on
    /// postbacks it stays zero.
    /// </summary>
    int employeeId;
    int LeaveTypeId;
    new protected DefaultProfile Profile
    {
        get { return (DefaultProfile)HttpContext.Current.Profile; }
    }
    new protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)HttpContext.Current.ApplicationInstance; }
    }

    protected override void Page_Load(Object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strVCalan = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the session language, so rm and ci must be set here,
        // before LoadStrings and before any event handler that builds alert text.
        rm = new ResourceManager(strVCalan, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        string str = "";
        str += "<script language='javascript'>";
        str = str + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

        string strsms = str;
        // The eleven localized messages are passed by position, so the order here must match the
        // parameter order SetAlertMessages expects. Because strsms starts as a copy of str, the
        // MaxLengthh call runs first.
        strsms = strsms + "SetAlertMessages('" + rm.GetString("Alert_LeaveType", ci) + "','" + rm.GetString("Alert_RemainingNoOfdaysShouldNotBeEmptyZero", ci) + "','" + rm.GetString("Alert_DayEmpty", ci) + "','" + rm.GetString("Alert_ReasonShouldNotbeEmpty", ci) + "','" + rm.GetString("Alert_NumberOfDaysAppliedShouldbegreaterthanRemainingnumberofDays", ci)
            + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_NumberOfDaysAppliedShouldbefractionof5", ci) +
            "','" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Errorinretrivingdetails", ci) + "','" + rm.GetString("lblSelectEmployee", ci) + "','" +  rm.GetString("Select",ci) + "');";
        strsms += "</script>";
        // Registered on every request, postbacks included, so the client messages are always
        // present.
        Page.RegisterStartupScript("SetAlertMessages", strsms);
        
        if (!Page.IsPostBack)
        {
            objClassCommon.menu("LeaveTransaction", "76");
            // The group lookup and the employee id both come from the logged-in session user, not
            // from any value posted by the page.
            ds_EmployeeGroupName = obj.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
              employeeId = Convert.ToInt32(Session["EmpAutoId"]);
            if (ds_EmployeeGroupName.Tables[0].Rows.Count > 0)
            {
                // Admin rights hold when the first group row is "SuperAdmin" or the session flag
                // is the exact string "True". In that case the leave types are not filled here.
                if ((ds_EmployeeGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True"))
                {
                    divEmployees.Visible = false;
                    divAdmin.Visible = true;
                    PlaceHolder1.Visible = true;
                }
                else
                {
                    // A regular employee sees only their own code and name, and the employee
                    // filter placeholder is emptied.
                    divEmployees.Visible = true;
                    PlaceHolder1.Controls.Clear();
                    divAdmin.Visible = false;
                    ds_EmployeeDetails = objEmployeeEventData.Select_EmployeeDetailsNewbyId(Convert.ToInt32(Session["EmpAutoId"]));
                    if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
                    {
                        lbl_EmpName.Text = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"].ToString();
                        lbl_EmpCode.Text = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_code_Id"].ToString();
                        FillLeaveType();
                        // In this branch the hidden employee id is set only when a details row was
                        // found.
                        hdnEmployeeId.Value = Session["EmpAutoId"].ToString();
                    }
                }
            }
            else
            {
                // A user with no group row is handled like a regular employee.
                divEmployees.Visible = true;
                PlaceHolder1.Controls.Clear();
                divAdmin.Visible = false;
                ds_EmployeeDetails = objEmployeeEventData.Select_EmployeeDetailsNewbyId(Convert.ToInt32(Session["EmpAutoId"]));
                if (ds_EmployeeDetails.Tables[0].Rows.Count > 0)
                {
                    lbl_EmpName.Text = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"].ToString();
                    lbl_EmpCode.Text = ds_EmployeeDetails.Tables[0].Rows[0]["Employee_code_Id"].ToString();
                    FillLeaveType();
                }
                hdnEmployeeId.Value = Session["EmpAutoId"].ToString();
            }
        }
    }
    // To fill the Ddl_LeaveType
    private void FillLeaveType()
    {
        try
        {
            // Uses the employeeId field, so this method gives the right list only after Page_Load
            // has set that field on the first visit.
            EmpId = Convert.ToString(employeeId);
            ds_LeaveType = obj.SelectLeavetypeByEncashment(EmpId);
            ddl_Leavetype.DataTextField = "LeaveType";
            ddl_Leavetype.DataValueField = "LeaveType_Id";
            ddl_Leavetype.DataSource = ds_LeaveType;
            ddl_Leavetype.DataBind();

            // Adds a tooltip with the full leave type name, useful when the dropdown is too narrow
            // for long names.
            foreach (ListItem li in ddl_Leavetype.Items)
                li.Attributes.Add("title", li.Text);  
        }
        catch
        {
        }
    }
    // To Select the RemainigNoLeaves
    protected void ddl_Leavetype_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            EmpId = hdnEmployeeId.Value;
            // The placeholder item's value is compared literally; choosing it resets both balance
            // fields to "0".
            if (ddl_Leavetype.SelectedValue != "-Select-")
            {
                ds_RemainigNoLeaves = obj.GetRemainingNumberOfLeave(EmpId, Convert.ToInt16(ddl_Leavetype.SelectedValue));
                if (ds_RemainigNoLeaves.Tables[0].Rows.Count > 0)
                {
                    // The balance is the first column of the first row. The text box and the
                    // hidden field are kept at the same value.
                    txt_RemainingNoOfDays.Text = ds_RemainigNoLeaves.Tables[0].Rows[0][0].ToString();
                    hdnRemainingNoOfDays.Value = ds_RemainigNoLeaves.Tables[0].Rows[0][0].ToString();
                }
            }
            else
            {
                txt_RemainingNoOfDays.Text = "0";
                hdnRemainingNoOfDays.Value = "0";
            }
        }
        catch
        {
        }
    }
    // To Insert The Encashment
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            // Parsed before any other check; non-numeric input throws, and the outer empty catch
            // ends the click with no message.
            double Daysapplied = Convert.ToDouble(txt_Numberofdays.Text);

            EmpId = hdnEmployeeId.Value;
            ds_EmployeeGroupName = obj.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
            // Non-admins are always saved against their own session id, whatever the hidden
            // employee field holds.
            if (!(ds_EmployeeGroupName.Tables[0].Rows.Count > 0 && (ds_EmployeeGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")))
                EmpId = Convert.ToString(Session["EmpAutoId"]);
            // The leave type is read from hdnLeaveTypeId, not from the dropdown; an empty value
            // stops the save with an alert.
            if (hdnLeaveTypeId.Value == "")
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_LeaveType", ci) + "');", true);
                return;
            }
            LeaveTypeId = Convert.ToInt16(hdnLeaveTypeId.Value);

            // Stays 0 when no balance row comes back, so any positive request then fails the check
            // below.
            double RemainingNoOfdays = 0.0;
            ds_RemainigNoLeaves = obj.GetRemainingNumberOfLeave(EmpId, Convert.ToInt16(LeaveTypeId));
            if (ds_RemainigNoLeaves.Tables[0].Rows.Count > 0)
            {
                RemainingNoOfdays = Convert.ToDouble(ds_RemainigNoLeaves.Tables[0].Rows[0][0].ToString());
            }
            // The balance is fetched again here rather than trusting the posted text. For example,
            // with 10 remaining, 10 passes and 10.5 is rejected.
            if (Daysapplied > RemainingNoOfdays)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_NumberofDaysappliedshouldlesserthanremainingleaves", ci) + "');", true);
                return;
            }
            // Runs after the balance check. With a balance of 0, a request of -1 passes the first
            // test and is rejected here.
            if (Daysapplied <= 0.0)
            {
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_NumberofDaysappliedshouldbegreaterthanzero", ci) + "');", true);
                return;
            }

            try
            {
                // The year-closure update runs first, then the encashment row is inserted with the
                // same days and leave type.
                obj.updateYearclosureEncashment(EmpId, Convert.ToDouble(txt_Numberofdays.Text), LeaveTypeId);
                ObjEncashmentEventData.InsertEncashmentDetails(Convert.ToInt32(EmpId), LeaveTypeId, Convert.ToDouble(txt_Numberofdays.Text), txtReason.Text);
            }
            catch (Exception ex)
            {
                // Any failure is written into the response as text, and the method returns before
                // the fields are cleared.
                Response.Write(ex.ToString());
                return;
            }
            lbl_EmpCode.Text = "";
            lbl_EmpName.Text = "";
            txt_RemainingNoOfDays.Text = "";
            hdnRemainingNoOfDays.Value = "";
            txt_Numberofdays.Text = "";
            string strAlert = "";
            // The script already carries its own script tags, which is why it is registered with
            // addScriptTags false. After the alert, location.replace reloads the page as a fresh
            // first visit.
            strAlert += "<script language='javascript'>";
            strAlert = strAlert + "alert('" + rm.GetString("Msg_Encashmentsavedsuccessfully", ci) + "');";
            strAlert += "location.replace('TA_UI_Transaction_Encashment.aspx');";
            strAlert += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, false);
        }
        catch
        {
        }
    }
    // To back the Encashment
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        // Redirecting to the same page drops all posted state and reruns the first-visit setup.
        Response.Redirect("TA_UI_Transaction_Encashment.aspx");
    }

    /// <summary>
    /// Runs on every request. It relies on both dropdowns already holding a placeholder item at
    /// index 0, whose text it localizes.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_Encashment", ci);
        lbl_Code.Text = rm.GetString("Ecashmnent_Empcode", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Name.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Nodays.Text = rm.GetString("Encashment_Remainingdays", ci);
        lbl_Numberofdaysapp.Text = rm.GetString("Encashment_Nodaysapplied", ci);
        lbl_EmployeeNames.Text = rm.GetString("email_EmployeeName", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("Encashment_Nodaysapplied", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        // The non-breaking space keeps a gap between the button's icon or edge and the localized
        // caption.
        btn_Save.Text = "&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Back.Text = "&nbsp;" + rm.GetString("btn_Back", ci);
        btnSearch.Text = "&nbsp;" + rm.GetString("btn_Search", ci);
        RangeValidator1.ErrorMessage = rm.GetString("Alert_NumberofDaysshouldbetween1and365", ci);

        ddlEmployeeNames.Items[0].Text = rm.GetString("Select", ci);
        ddl_Leavetype.Items[0].Text = rm.GetString("Select", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
    }
}
