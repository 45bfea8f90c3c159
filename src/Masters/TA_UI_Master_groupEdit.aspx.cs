/*
 * Edits an existing user group. On the first load it fills the form from the query string and
 * reads the group name by the group id. On every request it localizes labels, checks the modify
 * right and hides the past-entry approval option when the license check returns 0. The group id is
 * kept in session between the first load and the save postback. Saving turns each selection into a
 * 0/1 flag and sends all of them in one update call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using BLL;
using System.Data.SqlClient;
using DAL;

public partial class Masters_TA_UI_Master_groupEdit : Base.BasePage
{
    #region Generate BLL Object
    userRightsEventData usrRights = new userRightsEventData();
    cls_Common objcommon = new cls_Common();
    /// <summary>
    /// Set from the license check on each load; 0 hides the leave-approval past-entry block.
    /// </summary>
    int payrollConfig = 0;
    private ResourceManager rm;
    private CultureInfo ci;
    #endregion

    #region Page Events

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);

        // The active language in session is used as the resource base name, so each language maps
        // to its own global resource set.
        String administrator = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(administrator, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = System.Convert.ToString(Session["SiteMapProvider"]);

        // Runs on postbacks as well, so the special-rights checkbox goes back to the default
        // wording unless the radio-change handler sets it again later in the request.
        LoadStrings(ci);

        int GrCode;
        if (!Page.IsPostBack)
        {
            // The page check runs only on first load; postbacks skip it.
            base.CheckPages(228);
            txt_groupName.Focus();

            //check if gid is Not Null - Edit Mode
            if (Request.QueryString["gid"] != null)
            {
                // Non-numeric text or a value outside the Int16 range throws here. The id is
                // stored in session because the save handler reads it from there, not from the
                // query string.
                GrCode = System.Convert.ToInt16(Request.QueryString["gid"]);
                Session["gid"] = GrCode;
                txt_groupName.Text = usrRights.selectUserGroupName(GrCode);

                //Check if Individual User is 1
                if (Request.QueryString["IndUsers"] == "True")
                {
                    // Item 0 is the "Yes" choice. The startup script calls the client function
                    // CheckUser so the multi-select panel is shown again on load.
                    rbtnIndUsers.Items[0].Selected = true;
                    //To Call Javascript to retain the Multi Select panel div visibility
                    string DivDisplay = "<script>CheckUser();</script>";
                    cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission_Individual", ci);
                    Page.RegisterStartupScript("test", DivDisplay);
                }
                else
                {
                    cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);
                    rbtnIndUsers.Items[1].Selected = true;
                }
                // To Check if the special rights checkbox is checked or not
                if (Request.QueryString["hasSpecialRights"] == "True")
                {
                    cbSpecialRights.Checked = true;
                }

                // "True" selects item 1 (Reporting To Mapping); any other value, including a
                // missing one, selects item 0 (Level Rights).
                if (Request.QueryString["ReportsBasedOn"] == "True")
                {
                    rblReportsBasedOn.Items[1].Selected = true;
                }
                else
                { rblReportsBasedOn.Items[0].Selected = true; }

                if (Request.QueryString["AllowLeaveApprovalPastEntry"] == "True")
                {
                    cbAllowLeaveApprovalPastEntry.Checked = true;
                }

            }
            objcommon.menu("Previlege", "21");

        }
        // The confirm dialog appears only when client validation passes; otherwise "return false"
        // stops the postback.
        btn_save.OnClientClick = "if(Page_ClientValidate()) return confirm('" + rm.GetString("Alert_ConfirmSave", ci) + "');return false;";
       
        Cls_CheckUser UserAuth = new Cls_CheckUser();
        DataSet dsrights1;
        // Checked on every request, including the save postback. An empty result redirects to the
        // view page, which ends the response before any click handler runs.
        dsrights1 = UserAuth.checkRights(21, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");
        if (dsrights1.Tables[0].Rows.Count > 0)
        {
           //No Action
        }
        else
        {
            Response.Redirect("TA_UI_Master_groupView.aspx");
        }
        payrollConfig = objcommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 0)
        {
            divAllowLeavePastEntry.Style.Add("display", "none");
            
        }
    }

    #endregion

    #region Button Methods

    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }

    /// <summary>
    /// Keeps the checkbox wording in line with the individual-users choice after a postback,
    /// overriding the default text set in LoadStrings.
    /// </summary>
    protected void rbtnIndUsers_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        if (Convert.ToString(rbtnIndUsers.SelectedValue) == "Yes")
        {
            cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission_Individual", ci);
        }
        else
        {
            cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);
        }
    }
    /// <summary>
    /// Maps each control to a 0/1 flag. For example, Yes, checked, Reporting To Mapping and
    /// unchecked give 1, 1, 1, 0.
    /// </summary>
    protected void btn_save_Click(object sender, EventArgs e)
    {
        DataSet dsadd = new DataSet();
        int iIndUsers = 0;
        int iReportsBased = 0;
        if (rbtnIndUsers.Items[0].Selected == true)
        {
            iIndUsers = 1;
        }
        int iSpRights = 0;
        if (cbSpecialRights.Checked == true)
        {
            iSpRights = 1;
        }
        if (rblReportsBasedOn.Items[1].Selected == true)
        {
            iReportsBased = 1;
        }
        int AllowLeaveApproval = 0;
        if (cbAllowLeaveApprovalPastEntry.Checked == true)
        {
            AllowLeaveApproval = 1;
        }

        //Insert or update data
        usrRights.insertUserGroup("U", (int)Convert.ToInt16(Session["gid"]), Convert.ToString(txt_groupName.Text.Replace("'", "''").Trim()), 0, iIndUsers, iSpRights, Convert.ToString(Session["EmpAutoID"]), System.DateTime.Now, iReportsBased, AllowLeaveApproval);
        // The update uses mode "U" with the session group id, and single quotes in the name are
        // doubled first. location.replace swaps the history entry, so Back does not return to this
        // form.
        string sMsg = "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Master_groupView.aspx');";
        Page.ClientScript.RegisterStartupScript(GetType(),
         "alertBox", sMsg, true);
    }
    #endregion

    #region Language
    //User Header - Calls multilingual function 
    private void LoadStrings(CultureInfo ci)
    {
 
       #region Label
        //User Information Table
        lbl_GroupName.Text = rm.GetString("AddGroups_GroupName", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        Req_LeaveType.ErrorMessage = rm.GetString("Validator_AddGroups_GroupName", ci);
     
        lbl_HeaderAddGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);
        lblIndividualUser.Text = rm.GetString("Individual_Users", ci);
        lblSpecialRights.Text = rm.GetString("Special_Rights", ci);
        cbSpecialRights.Text = rm.GetString("EntryforPastDays_Leave_Permission", ci);
        #endregion
        #region Buttons

        // The leading non-breaking spaces pad the button captions.
        btn_save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        #endregion
        #region ListControl
        rbtnIndUsers.Items[0].Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnIndUsers.Items[1].Text =rm.GetString("ShiftSetting_No", ci);
        // These three captions are fixed English text rather than resource strings.
        rblReportsBasedOn.Items[0].Text = "Level Rights";
        rblReportsBasedOn.Items[1].Text = "Reporting To Mapping";

        cbAllowLeaveApprovalPastEntry.Text = "Allow Leave Approval for past days";

        #endregion
    }
    #endregion
}
