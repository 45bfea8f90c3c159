/*
 * Shows one leave type read-only, with localized captions, and offers Modify, Delete, Restore and
 * Permanent Delete actions. Page_Load runs on every request and sets the shared state the click
 * handlers need: the resource manager, the culture and the leave type id from the query string.
 * After that, UserRights, the usage check, the SuperAdmin check and LoadLeaveType each adjust the
 * buttons in turn. The record itself is loaded only on the first request. Each handler checks
 * again, at click time, whether the type is in use before it acts, and then redirects to the list
 * page.
 */
using System;
using System.Data;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
public partial class Master_TA_UI_MasterLeaveTypeView : Base.BasePage
{
    LeaveEventData objLeavetype = new LeaveEventData();
    cls_Common objCommon = new cls_Common();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    DataSet ds_Leave = new DataSet();
    string gstrUserGroupName = string.Empty;
    /// <summary>
    /// Acting employee, read from session on every request and passed to the delete, restore and
    /// permanent-delete calls.
    /// </summary>
    int EmployeeID = 0;
    #region Initialisation
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string str;
        str = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session must hold EmpAutoID; if it is missing, ToString on the null value throws
        // before anything else on the page runs.
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        // The session holds the resource base name, and loadcss compares that same value with
        // "Resources.Resource_AR" to switch layouts. rm and ci must be set here because
        // LoadStrings and the click messages read them.
        rm = new System.Resources.ResourceManager(str, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        UserRights();
        loadcss();
        // Re-read on every request, postbacks included, because gintLeaveTypeId is a plain field
        // and is not kept between requests. The click handlers depend on this value.
        gintLeaveTypeId = Convert.ToInt32(Request.QueryString["LeaveId"].ToString());
        // A positive usage count only disables the buttons. Their visibility is still decided by
        // UserRights, the SuperAdmin check and the record status.
        int intUsed = objLeavetype.CheckLeaveType(gintLeaveTypeId);
        if (intUsed > 0)
        {
            btn_Modify.Enabled = false;
            btn_Delete.Enabled = false;
            btn_PermanentDelete.Enabled = false;
            btn_Restore.Enabled = false;
        }
        // Exact, case-sensitive comparison: every other group loses the status row and both
        // Restore and Permanent Delete, even when delete rights showed them.
        if (gstrUserGroupName != "SuperAdmin")
        {
            lbl_Status.Visible = false;
            lbl_RecordStatus.Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        // Label text, button visibility and OnClientClick are kept in view state, so this work is
        // skipped on postbacks.
        if (!IsPostBack)
        {
            LoadLeaveType(gintLeaveTypeId);
            // The browser confirm must return true for the click to post back; Cancel stops the
            // server handler from running.
            btn_Delete.OnClientClick = "return confirm('" + rm.GetString("Alert_ConfirmDelete", ci) + "')";
            btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
            btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";
            // Uses the same number that UserRights passes to checkRights.
            objCommon.menu("LeaveMasters", "195");
        }

        trCountFactor.Attributes.Add("style", "display:''");
        btn_Modify.Focus();
    }
    #endregion

    #region Load Data
    /// <summary>
    /// Only the first row of the first table is used. If no row comes back, the labels keep the
    /// captions set by LoadStrings.
    /// </summary>
    private void LoadLeaveType(int LeaveTypeid)
    {
        ds_Leave = objLeavetype.SelectLeaveTypeDetailsById(LeaveTypeid, gstrUserGroupName);
        if (ds_Leave.Tables[0].Rows.Count > 0)
        {

            lbl_LeaveType.Text = ds_Leave.Tables[0].Rows[0]["LeaveType"].ToString();
            lbl_LeaveDescription.Text = ds_Leave.Tables[0].Rows[0]["LeaveDescription"].ToString();
            lbl_RecordStatus.Text = ds_Leave.Tables[0].Rows[0]["IsDeleted"].ToString();
            // DBNull.ToString returns an empty string, so a null category and a blank one both
            // show "All".
            if (ds_Leave.Tables[0].Rows[0]["EmployeeCategory"].ToString() != string.Empty && ds_Leave.Tables[0].Rows[0]["EmployeeCategory"].ToString() != null)
            {
                lbl_EmpCategory.Text = ds_Leave.Tables[0].Rows[0]["EmployeeCategory"].ToString();
            }
            else if(ds_Leave.Tables[0].Rows[0]["EmployeeCategory"].ToString() == string.Empty && ds_Leave.Tables[0].Rows[0]["EmployeeCategory"].ToString() != null)
            {
                lbl_EmpCategory.Text = "All";
            }

            if (ds_Leave.Tables[0].Rows[0]["EmployeeType"].ToString() != string.Empty && ds_Leave.Tables[0].Rows[0]["EmployeeType"].ToString() != null)
            {
                lbl_EmpType.Text = ds_Leave.Tables[0].Rows[0]["EmployeeType"].ToString();
            }
            else if (ds_Leave.Tables[0].Rows[0]["EmployeeType"].ToString() == string.Empty && ds_Leave.Tables[0].Rows[0]["EmployeeType"].ToString() != null)
            {
                lbl_EmpType.Text = "All";
            }

            // Gender is shown as stored, with no "All" substitution.
            lbl_Gender.Text = Convert.ToString(ds_Leave.Tables[0].Rows[0]["Gender"]);

            if (ds_Leave.Tables[0].Rows[0]["Religion"].ToString() != string.Empty && ds_Leave.Tables[0].Rows[0]["Religion"].ToString() != null)
            {
                lbl_Religion.Text = ds_Leave.Tables[0].Rows[0]["Religion"].ToString();
            }
            else if(ds_Leave.Tables[0].Rows[0]["Religion"].ToString() != null && ds_Leave.Tables[0].Rows[0]["Religion"].ToString() == string.Empty)
            {
                lbl_Religion.Text = "All";
            }

            // A boolean column converts to "True" or "False". Any other value, DBNull included,
            // shows the "No" text.
            if (ds_Leave.Tables[0].Rows[0]["CountFactor"].ToString() == "True")
            {
                lblCountFactorData.Text = rm.GetString("ShiftSetting_Yes", ci);
            }
            else
            {
                lblCountFactorData.Text = rm.GetString("ShiftSetting_No", ci);
            }

            // Checks both the raw and the localized forms. Deleted records hide Delete, and active
            // records hide Restore. For example, IsDeleted true gives "True", so Delete is hidden
            // and the label then becomes the Grid_True text.
            if (lbl_RecordStatus.Text == "True" || lbl_RecordStatus.Text == rm.GetString("Grid_True", ci))
            {
                btn_Delete.Visible = false;
            }
            else if (lbl_RecordStatus.Text == "False" || lbl_RecordStatus.Text == rm.GetString("Grid_False", ci))
            {
                btn_Restore.Visible = false;
            }
            // Translation runs after the visibility check, so the check above still sees the raw
            // value.
            if (lbl_RecordStatus.Text == "True")
            {
                lbl_RecordStatus.Text = rm.GetString("Grid_True", ci);
            }
            else if (lbl_RecordStatus.Text == "False")
            {
                lbl_RecordStatus.Text = rm.GetString("Grid_False", ci);
            }
        }
    }
    #endregion

    #region String Initialisation
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Leave.Text = rm.GetString("lbl_leavetype", ci);
        lbl_Des.Text = rm.GetString("LeaveType_LeaveDesc", ci);
        lbl_Status.Text = rm.GetString("DeleteStatus", ci);
        lblCountFactor.Text = rm.GetString("lblCountFactor", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        lblGender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lblReligion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lblEmpCategory.Text = rm.GetString("Master_Category", ci);
        lblEmpType.Text = rm.GetString("Master_Type", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);
    }

    #endregion

    #region User defined functions
    /// <summary>
    /// Screen 195 rights for the user's group. With no rights row, the user goes to the landing
    /// page; with a null or non-1 viewPrv, back to the list. Response.Redirect with its default
    /// argument ends the request there.
    /// </summary>
    private void UserRights()
    {

        ds_Checkuser = objCheckUser.checkRights(Convert.ToInt32("195"), Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_MasterLeaveTypeList.aspx");
            }
            // A null privilege counts the same as no privilege.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
            {
                btn_Modify.Visible = true;
            }
            else
            {
                btn_Modify.Visible = false;
            }
            // One delete privilege controls Delete, Permanent Delete and Restore together. Later
            // steps in Page_Load may only hide these further.
            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
            {
                btn_Delete.Visible = true;
                btn_PermanentDelete.Visible = true;
                btn_Restore.Visible = true;
            }
            else
            {
                btn_Delete.Visible = false;
                btn_PermanentDelete.Visible = false;
                btn_Restore.Visible = false;
            }
        }
        else
            Response.Redirect("MasterLandingPage.aspx");
    }
    /// <summary>
    /// Builds the resource manager again from the same session value, with a local culture that
    /// shadows the field. It then sets the page's dir attribute from the "Direction" resource.
    /// </summary>
    private void loadcss()
    {

        System.Globalization.CultureInfo ci;

        string abc = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(abc, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        htmlLeaveType.Attributes.Add("dir", rm.GetString("Direction", ci));

        // Only this exact base name selects the right-to-left stylesheets; every other language
        // gets the left-to-right set. The fonts file is the same in both.
        if (abc == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            stylefonts.Href = "../dist/css/fonts.css";
        }

    }
    #endregion

    #region Click Events
    /// <summary>
    /// The usage counts are read again at click time because the data may have changed since the
    /// page was rendered. Either count above zero blocks the move to the modify page.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        int intUsed = objLeavetype.CheckLeaveType(gintLeaveTypeId);
        int ApplictUsed = objLeavetype.CheckLeaveType_LeaveApp(gintLeaveTypeId);
        if (intUsed > 0 || ApplictUsed > 0)
        {
            Message(rm.GetString("Master_Leave_Type_Cannot_Modify", ci));
            return;
        }
        else
        {
            // The id travels in the query string in the same LeaveId form this page reads.
            Response.Redirect("TA_UI_MasterLeaveTypeModify.aspx?LeaveId=" + gintLeaveTypeId);
        }
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_MasterLeaveTypeList.aspx");
    }
    /// <summary>
    /// Same two usage checks as Modify. Only when both are zero is the id passed as a string, with
    /// the acting employee, then a message shown and the user sent to the list.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        int intUsed = objLeavetype.CheckLeaveType(gintLeaveTypeId);
        int ApplictUsed = objLeavetype.CheckLeaveType_LeaveApp(gintLeaveTypeId);
        if (intUsed > 0 || ApplictUsed > 0)
        {
            Message(rm.GetString("Alert_Cannot_Delete_this_Record_It_is_Already_mapped", ci));
            return;
        }
        else
        {
            objLeavetype.Delete_LeaveTypes(Convert.ToString(gintLeaveTypeId), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTypedeletedsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
        }
    }
    /// <summary>
    /// Uses its own restore check rather than the usage counts, and any positive result blocks the
    /// restore.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int intCount = objLeavetype.CheckRestoreLeaveType(gintLeaveTypeId);
        if (intCount > 0)
        {
            Message(rm.GetString("Message_Cannot_Restore", ci));
        }
        else
        {
            objLeavetype.RestoreLeaveTypes(Convert.ToString(gintLeaveTypeId), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTyperestoredsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
        }
    }

    /// <summary>
    /// Guarded exactly like Delete but with a different refusal message; on success it reuses the
    /// deletion message.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        int intUsed = objLeavetype.CheckLeaveType(gintLeaveTypeId);
        int ApplictUsed = objLeavetype.CheckLeaveType_LeaveApp(gintLeaveTypeId);
        if (intUsed > 0 || ApplictUsed > 0)
        {
            Message(rm.GetString("Message_Cannot_Delete", ci));
            return;
        }
        else
        {
            objLeavetype.PermanentDeleteLeaveTypes(Convert.ToString(gintLeaveTypeId), EmployeeID);
            MessageWithRedirect(rm.GetString("Alert_LeaveTypedeletedsuccessfully", ci), "TA_UI_MasterLeaveTypeList.aspx");
        }
    }

    #endregion

    #region Local variables
    /// <summary>
    /// Set in Page_Load and set again in loadcss. Read by LoadStrings, LoadLeaveType and every
    /// click message.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    /// <summary>
    /// Parsed from the LeaveId query string at the start of every request. It keeps its default of
    /// zero only until Page_Load sets it.
    /// </summary>
    private int gintLeaveTypeId;



    #endregion
}
