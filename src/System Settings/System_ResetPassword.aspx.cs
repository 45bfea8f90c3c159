/*
 * Resets an employee's password to a fixed value and reports the result in a JavaScript alert.
 * Every request loads the session language's resource strings, fills the labels and checks modify
 * rights for module 55. On first load it prefills the employee code and registers a max-length
 * script. On reset, the code is checked with SelectEmpName, ResetPassword is called, and on
 * success a reset email is triggered whose result picks the alert text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;

using Base;
using BusinessAccessLayer;

public partial class System_Settings_System_ResetPassword : BasePage
{
    ResetPwd obj_ResetPwd = new ResetPwd();
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    Email_Triggering objEmail = new Email_Triggering();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    string strSetAlert;
    string EmployeeCode = "";

    private cls_Common objcommon = new cls_Common();

    ResourceManager rm;
    CultureInfo ci;

    int Count = 0;
    int isTriggered = 0;

    /// <summary>
    /// To Load when Page Loads
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        if (!IsPostBack)
        {
            CheckPages(0);
            txt_EmployeeId.Focus();
            objcommon.menu("Previlege", "55");
        }

        // The resource set is named by the session's active language, so rm must be built here
        // before LoadStrings and the button script read from it.
        string strSessionLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strSessionLang, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // The confirm prompt appears only when client validation passes; return false cancels the
        // postback in every other case.
        btn_Reset1.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_AreyousuretoReset", ci) + "');return false;";

        // This runs on postbacks too, so a user without rights is redirected before
        // btn_Reset1_Click can run.
        UserRights();
        if (!IsPostBack)
        {
            EmployeeCode = obj_ResetPwd.GetEmployeeCode();
            txt_EmployeeId.Text = EmployeeCode;
            ViewState["EmployeeCode"] = EmployeeCode;

            obj_ResetPwd.Delete_EmployeeDetails();

            strSetAlert += "<script language='javascript'>";
            strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
            strSetAlert += "</script>";
            Page.RegisterStartupScript("MaxLengthh", strSetAlert);

        }
    }

    protected void btn_Reset1_Click(object sender, EventArgs e)
    {
        String empId = txt_EmployeeId.Text;
        string str;
        DataSet dsResetEmp = new DataSet();

        dsResetEmp = objManualEntryEventData.SelectEmpName(Convert.ToInt32(Session["EmpAutoId"]), empId, Convert.ToString(Session["UserGroupName"]),
        Convert.ToString(Session["GradeLevel"]), "", Convert.ToInt32(Session["parentLevelId"]), "");

        if (dsResetEmp != null)
        {
            // An empty first table means the code is not among the employees returned for this
            // session's user, group, grade and level, so the field is cleared and no reset
            // happens.
            if (dsResetEmp.Tables[0].Rows.Count == 0)
            {
                str = "";

                str += "<script language='javascript'>";
                str += "alert('" + rm.GetString("Alert_InvalidEmployeeCode", ci) + "')";
                str += "</script>";
                Page.RegisterStartupScript("Alert", str);

                txt_EmployeeId.Text = "";
                txt_EmployeeId.Focus();
                return;
            }

            dsResetEmp.Dispose();
        }

        // A return of zero is reported as employee not found; any other value counts as a reset.
        Count = obj_ResetPwd.ResetPassword(empId, "<ENCRYPTED_DEFAULT_PASSWORD>"); // Password defined encrypted

        str = "";
        str += "<script language='javascript'>";

        if (Count == 0)
        {
            str += "alert('" + rm.GetString("Alert_EmployeeIdnotfound", ci) + "')";
        }
        else
        {
            isTriggered = objEmail.PassingEmpDetailsAndModuleForEmailTriggering("ResetPassword", empId);

            // Values 0 and -1 fall back to the plain password-changed message, while 1 and 2 each
            // get their own message. Any other value adds no alert text, so the script block is
            // registered empty.
            if (isTriggered != 0 && isTriggered != -1)
            {
                if (isTriggered == 1)
                {
                    str += "alert('" + rm.GetString("ReqField_PwdChanged_Employee", ci) + "')";
                }
                else if (isTriggered == 2)
                {
                    str += "alert('" + rm.GetString("ReqField_PwdChanged_MailServer", ci) + "')";
                }
            }
            else
            {
                str += "alert('" + rm.GetString("ReqField_PwdChanged", ci) + "')";
            }
        }

        str += "</script>";
        // The field is cleared after either outcome, so a second click needs the code typed again.
        txt_EmployeeId.Text = "";
        txt_EmployeeId.Focus();
        Page.RegisterStartupScript("Alert", str);
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_EmpId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_Header.Text = rm.GetString("SystemSettings_ResetPassword_ResetPassword", ci);
        RequiredFieldValidator1.ErrorMessage = rm.GetString("ReqField_EmpIds", ci);
        btn_Search.Text = "";
        // The leading non-breaking spaces pad the button caption.
        btn_Reset1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reset", ci);
        lblMandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblResetPassword.Text = rm.GetString("SystemSettings_ResetPassword_ResetPassword", ci);
    }

    private void UserRights()
    {
        // Rights are looked up for module 55 and the session's user group; an empty first table
        // counts as no modify right.
        ds_Checkuser = objCheckUser.checkRights(55, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("SystemLandingPage.aspx");
        }
    }
}
