using System;
using System.Web.UI.WebControls;

/// <summary>The manual time entry list that the entry pages return to (no part brings its code): the live manual entries (an individual user's own) with their
/// status, each linked to its view and modify page, and an Add to the modify page in its add mode.</summary>
public class Transactions_TA_UI_Transactions_ManualTimeEntry : Base.BasePage
{
    protected Label lbl_Header;
    protected HyperLink lnkAdd;
    protected GridView gdManualTimeEntry;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!CheckPages(26)) return;
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (!IsPostBack) new cls_Common().menu("ManualEntries", "26");
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntry");
        lnkAdd.Text = rm.GetString("btn_Add");
        lnkAdd.Visible = new Cls_CheckUser().checkRights(26, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count > 0;
        string[] captions = { "email_EmployeeId", "email_EmployeeName", "ManualTimeEntry_ManualTimeEntryDate", "ManualTimeEntry_InDate", "ManualTimeEntry_InTime",
            "ManualTimeEntry_OutDate", "ManualTimeEntry_OutTime", "email_Status", "btn_View", "btn_Modify" };
        for (int i = 0; i < captions.Length; i++) gdManualTimeEntry.Columns[i].HeaderText = rm.GetString(captions[i]);
        ((HyperLinkField)gdManualTimeEntry.Columns[8]).Text = rm.GetString("btn_View");
        ((HyperLinkField)gdManualTimeEntry.Columns[9]).Text = rm.GetString("btn_Modify");
        bool own = Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["IndividualUsers"]) == "True";
        gdManualTimeEntry.DataSource = new ManualEntryEventData().SelectManualEntryList(own ? Convert.ToString(Session["EmployeeCodeId"]) : "");
        gdManualTimeEntry.DataBind();
    }
}
