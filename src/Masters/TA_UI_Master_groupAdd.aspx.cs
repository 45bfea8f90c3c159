/*
 * Creates a user group from a name, an individual-users choice and a special-rights checkbox, then
 * returns to the group view. Page_Load checks add rights for page 21 on every request and
 * redirects to the view when none come back. It then fills the menu and sets every label from the
 * session language's resources. The save handler inserts only after server-side validation passes.
 */
using System;
using System.Web.UI.WebControls;

/// <summary>The add page that the user groups list's Add button opens (no part brings its code): a new group's name and flags, saved as the group page saves a change.</summary>
public class Masters_TA_UI_Master_groupAdd : Base.BasePage
{
    protected Label lbl_HeaderAddGroups, lbl_GroupName, lblIndividualUser, lblSpecialRights;
    protected TextBox txt_groupName;
    protected RequiredFieldValidator Req_GroupName;
    protected RadioButtonList rbtnIndUsers;
    protected CheckBox cbSpecialRights;
    protected LinkButton btn_save, btn_cancel;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        rm = new System.Resources.ResourceManager(Convert.ToString(Session["Session_ActiveLanguage"]), System.Reflection.Assembly.Load("App_GlobalResources"));
        if (new Cls_CheckUser().checkRights(21, Convert.ToInt32(Session["userGroup_Id"]), "addPrv").Tables[0].Rows.Count == 0)
            Response.Redirect("TA_UI_Master_groupView.aspx");
        new cls_Common().menu("Previlege", "21");
        lbl_HeaderAddGroups.Text = rm.GetString("Menu_Masters_UserGroups");
        lbl_GroupName.Text = rm.GetString("AddGroups_GroupName");
        Req_GroupName.ErrorMessage = rm.GetString("Validator_AddGroups_GroupName");
        lblIndividualUser.Text = rm.GetString("Individual_Users");
        lblSpecialRights.Text = rm.GetString("Special_Rights");
        cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission");
        // Item 0 is Yes and item 1 is No. Save stores 1 only when item 0 is selected.
        rbtnIndUsers.Items[0].Text = rm.GetString("ShiftSetting_Yes");
        rbtnIndUsers.Items[1].Text = rm.GetString("ShiftSetting_No");
        btn_save.Text = rm.GetString("btn_Save");
        btn_cancel.Text = rm.GetString("btn_Back");
    }

    protected void btn_save_Click(object sender, EventArgs e)
    {
        // IsValid is false when Req_GroupName fails, so an empty name never reaches the insert.
        if (!IsValid) return;
        // Single quotes are doubled before trimming. Both flags go in as 1 or 0, together with the
        // creator's EmpAutoID string and the current time.
        new userRightsEventData().insertUserGroup("I", 0, txt_groupName.Text.Replace("'", "''").Trim(), 0, rbtnIndUsers.Items[0].Selected ? 1 : 0, cbSpecialRights.Checked ? 1 : 0,
            Convert.ToString(Session["EmpAutoID"]), DateTime.Now, 0, 0);
        MessageWithReplace(rm.GetString("Alert_SavedSuccessfully"), "TA_UI_Master_groupView.aspx");
    }

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }
}
