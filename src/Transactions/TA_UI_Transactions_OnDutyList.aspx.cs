using System;
using System.Web.UI.WebControls;

/// <summary>The on-duty list that the on-duty pages return to (no part brings its code): the live on-duty applications (an individual user's own) with their
/// period and status, each linked to its view.</summary>
public class Transactions_TA_UI_Transactions_OnDutyList : Base.BasePage
{
    protected Label lbl_Header;
    protected GridView gdOnDuty;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!CheckPages(173)) return;
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (!IsPostBack) new cls_Common().menu("OnDuty", "173");
        lbl_Header.Text = rm.GetString("UserGroups_ManualODEntry");
        string[] captions = { "email_EmployeeId", "email_EmployeeName", "LeaveApplication_LeaveApplicationDate", "OnDuty_InDate", "OnDuty_InTime", "OnDuty_OutDate",
            "OnDuty_OutTime", "email_Status", "btn_View" };
        for (int i = 0; i < captions.Length; i++) gdOnDuty.Columns[i].HeaderText = rm.GetString(captions[i]);
        ((HyperLinkField)gdOnDuty.Columns[8]).Text = rm.GetString("btn_View");
        bool own = Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True";
        gdOnDuty.DataSource = new ManualEntryEventData().GetOnDutyEntrySanctionForSuperAdmin(0, "", "All", own ? Convert.ToString(Session["EmployeeCodeId"]) : "", "", 0, 0, "", "", "",
            Convert.ToString(Session["UserGroupName"]), 0);
        gdOnDuty.DataBind();
    }
}
