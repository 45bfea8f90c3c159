using System;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>The on-duty sanction page that the on-duty sanction pages return to (no part brings its code): a filter (the organization filter's company, employee
/// code, period, status) that opens the on-duty sanction list with what it reads.</summary>
public class Transactions_TA_UI_Transactions_OnDutySanction : Base.BasePage
{
    protected Label lbl_Header, lblEmployeeId, lbl_From, lbl_To, lbl_Status;
    protected TextBox txtEmployeeId, txtFromDate, txtToDate;
    protected DropDownList ddlStatus;
    protected LinkButton btn_View;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // The list's own page id: 248 (the approvals) unless the payroll page is installed (174).
        string page = new cls_Common().CheckPageExistsInLicense(185) == 0 ? "248" : "174";
        if (!CheckPages(Convert.ToInt32(page))) return;
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (!IsPostBack) new cls_Common().menu("Approvals", page);
        lbl_Header.Text = rm.GetString("OnDutyApproval_Header");
        lblEmployeeId.Text = rm.GetString("email_EmployeeId");
        lbl_From.Text = rm.GetString("email_FromDate");
        lbl_To.Text = rm.GetString("email_ToDate");
        lbl_Status.Text = rm.GetString("email_Status");
        string[] statuses = { "ExportData_All", "btn_Approved", "btn_Forwarded", "btn_Pending", "btn_Reject" };
        for (int i = 0; i < statuses.Length; i++) ddlStatus.Items[i].Text = rm.GetString(statuses[i]);
        btn_View.Text = rm.GetString("btn_View");
    }

    protected void btn_View_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_OnDutySanctionView.aspx?EmpId=" + HttpUtility.UrlEncode(txtEmployeeId.Text.Trim()) + "&EmpName=&EmpCategory=0&EmpType=0&FromDate="
            + HttpUtility.UrlEncode(txtFromDate.Text.Trim()) + "&ToDate=" + HttpUtility.UrlEncode(txtToDate.Text.Trim()) + "&Status=" + ddlStatus.SelectedValue + "&SwipeCard=");
    }
}
