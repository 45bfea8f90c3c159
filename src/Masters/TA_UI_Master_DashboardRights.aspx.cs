/*
 * Shows and saves which dashboard boards a user group may see, in three groups (attendance,
 * approval and exception data), plus three display options. On the first request, Page_Load calls
 * BindBoardDetails, which reads a five-table DataSet for the group id in the query string. It
 * fills three CheckBoxLists, translates known item texts and ticks the stored rights. On save,
 * btn_save_Click checks that a display option is chosen, then InsertDashboardRightsDetails writes
 * one record per list item. The rm and ci fields are set in Page_Load on every request, and
 * LoadStrings and both click handlers rely on them, since postback handlers run after Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Data;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.Resources;

public class Masters_TA_UI_Master_DashboardRights : Base.BasePage,System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_HeaderUserGroups;
    protected SiteMapPath site;
    protected Label lblDashboardRights;
    protected Label lbl_UserGroup;
    protected Label lblGroupName;
    protected Label lblAttendanceBoard;
    protected CheckBox cbAttendanceAll;
    protected CheckBoxList chklstAttendance;
    protected Label lblApprovalBoard;
    protected CheckBox cbApprovalAll;
    protected CheckBoxList chklstApproval;
    protected Label lblExceptionData;
    protected CheckBox cbExcepAll;
    protected CheckBoxList chklstException;
    protected Label lblDisplay;
    protected CheckBox chkbxDash;
    protected CheckBox chkbxGrid;
    protected CheckBox chkbxChart;
    protected LinkButton btn_save;
    protected LinkButton btn_cancel;
    /// <summary>
    /// Rebuilt on every request from the session's active language name, then used for every label,
    /// list item text and alert message on the page.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Taken from the current thread's culture, not from the session language, and passed to every
    /// GetString call.
    /// </summary>
    private CultureInfo ci;

    private userRightsEventData objUserRight = new userRightsEventData();
    private cls_Common objCommon = new cls_Common();
    DataSet ds = new DataSet();
    private int employeeId = 0;
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            // Runs the menu setup only on the first request, not on postbacks.
            objCommon.menu("Previlege", "21");
        }
        string activeLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The language string is used as the resource base name, looked up in the
        // App_GlobalResources assembly.
        rm = new ResourceManager(activeLanguage, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Runs on postbacks too, so control captions are set again on every request before any
        // click handler runs.
        LoadStrings(ci);
        string msg = "";
        msg += "<script language='javascript'>";
        // Hands the localized save-confirmation and "select a display option" texts to the
        // client-side SetAlertMessages function when the page starts.
        msg += "SetAlertMessages('" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "','" + rm.GetString("Alert_Selectanyonedisplayoption", ci) + "');";
        msg += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", msg);

        if (!IsPostBack)
        {
            // Binding only on the first request keeps a postback from rebinding the lists and
            // wiping the user's ticks before the save handler reads them.
            BindBoardDetails();
        }
    }
    /// <summary>
    /// Expects tables in a fixed order: 0 attendance, 1 approval and 2 exception items, each with
    /// DataId, BoardChildName and ViewPrev. Table 3 holds one row of three display flags, and table
    /// 4 holds groupName. Index 1 onward is read once table 0 exists.
    /// </summary>
    private void BindBoardDetails()
    {
        int Count = 0;
        DataSet dsNew = new DataSet();

        // The group id comes from the gId query string value and is converted to Int16 before the
        // lookup.
        dsNew = objUserRight.SelectDashboardRights(Convert.ToInt16(Request.QueryString["gId"]));
        int Cnt_Approval = 0;
        int Cnt_Exception = 0;

        if (dsNew.Tables.Count > 0)
        {
            if (dsNew.Tables[0].Rows.Count > 0)
            {
                chklstAttendance.DataSource = dsNew.Tables[0];
                chklstAttendance.DataValueField = "DataId";
                chklstAttendance.DataTextField = "BoardChildName";
                chklstAttendance.DataBind();
                // Swaps the known English board names for localized text. A name that matches none
                // of them keeps its database text. Only Text changes, so the DataId values used by
                // FindByValue below still match.
                foreach (ListItem item in chklstAttendance.Items)
                {
                    if (item.Text == "Present")
                        item.Text = rm.GetString("AttendanceCode_Present", ci);
                    else if (item.Text == "Absent")
                        item.Text = rm.GetString("Dash_Absent", ci);
                    else if (item.Text == "Leave Taken")
                        item.Text = rm.GetString("BonusLeaveAllocation_LeaveTaken", ci);
                    else if (item.Text == "OnDuty")
                        item.Text = rm.GetString("Dash_OnDuty", ci);
                    else if (item.Text == "Punctuality")
                        item.Text = rm.GetString("Dash_Punctuality", ci);
                    else if (item.Text == "Attendance Summary")
                        item.Text = rm.GetString("Dashboard_AttSum", ci);
                    else if (item.Text == "Approved Leave")
                        item.Text = rm.GetString("Dash_ApprovedLeave", ci);
                    else if (item.Text == "Approved Onduty")
                        item.Text = rm.GetString("Dash_ApprovedOnDuty", ci);
                }
                // Ticks each item whose row has ViewPrev "1" and counts the ticks. For example,
                // with 8 attendance items all set to "1", Count becomes 8 and "All" is checked;
                // with 7 it stays unchecked.
                for (int i = 0; i < dsNew.Tables[0].Rows.Count; i++)
                {
                    ListItem lstItem = chklstAttendance.Items.FindByValue(Convert.ToString(dsNew.Tables[0].Rows[i]["DataId"]));
                    if (lstItem != null)
                    {
                        if (Convert.ToString(dsNew.Tables[0].Rows[i]["ViewPrev"]) == "1")
                        {
                            lstItem.Selected = true;
                            Count = Count + 1;
                        }
                    }
                }
                // If the list has items but none is ticked, Count is 0 and does not equal the item
                // count, so "All" is only set when every item is selected.
                if (Count == chklstAttendance.Items.Count)
                {
                    cbAttendanceAll.Checked = true;
                }
            }
            // Approval items get the same bind, translate, tick and count steps as attendance,
            // using their own counter.
            if (dsNew.Tables[1].Rows.Count > 0)
            {
                chklstApproval.DataSource = dsNew.Tables[1];
                chklstApproval.DataValueField = "DataId";
                chklstApproval.DataTextField = "BoardChildName";
                chklstApproval.DataBind();
                foreach (ListItem item in chklstApproval.Items)
                {
                    if (item.Text == "Leave")
                        item.Text = rm.GetString("LeaveApplication_Leave", ci);
                    else if (item.Text == "Onduty")
                        item.Text = rm.GetString("Dash_OnDuty", ci);
                    else if (item.Text == "Permission")
                        item.Text = rm.GetString("Dash_Permission", ci);
                }
                for (int i = 0; i < dsNew.Tables[1].Rows.Count; i++)
                {
                    ListItem lstItem = chklstApproval.Items.FindByValue(Convert.ToString(dsNew.Tables[1].Rows[i]["DataId"]));
                    if (lstItem != null)
                    {
                        if (Convert.ToString(dsNew.Tables[1].Rows[i]["ViewPrev"]) == "1")
                        {
                            lstItem.Selected = true;
                            Cnt_Approval = Cnt_Approval + 1;
                        }
                    }
                }
                if (Cnt_Approval == chklstApproval.Items.Count)
                {
                    cbApprovalAll.Checked = true;
                }
            }
            // Exception items follow the same pattern again, with their own name translations and
            // counter.
            if (dsNew.Tables[2].Rows.Count > 0)
            {
                chklstException.DataSource = dsNew.Tables[2];
                chklstException.DataValueField = "DataId";
                chklstException.DataTextField = "BoardChildName";
                chklstException.DataBind();

                foreach (ListItem item in chklstException.Items)
                {
                    if (item.Text == "Late Entry")
                        item.Text = rm.GetString("Dashboard_Late", ci);
                    else if (item.Text == "Early Exit")
                        item.Text = rm.GetString("Dash_EarlyExit", ci);
                    else if (item.Text == "Less Hours Worked")
                        item.Text = rm.GetString("Dash_LessHoursWorked", ci);
                    else if (item.Text == "Overtime")
                        item.Text = rm.GetString("Menu_Reports_OverTime", ci);
                    else if (item.Text == "Discrepancy")
                        item.Text = rm.GetString("Report_Discrepancy", ci);
                    else if (item.Text == "Approved Overtime")
                        item.Text = rm.GetString("lbl_ApprovedOvertime", ci);
                    else if (item.Text == "Non Processed Record")
                        item.Text = rm.GetString("Dash_NonProcessedRecord", ci);
                }
                for (int i = 0; i < dsNew.Tables[2].Rows.Count; i++)
                {
                    ListItem lstItem = chklstException.Items.FindByValue(Convert.ToString(dsNew.Tables[2].Rows[i]["DataId"]));
                    if (lstItem != null)
                    {
                        if (Convert.ToString(dsNew.Tables[2].Rows[i]["ViewPrev"]) == "1")
                        {
                            lstItem.Selected = true;
                            Cnt_Exception = Cnt_Exception + 1;
                        }
                    }
                }
                if (Cnt_Exception == chklstException.Items.Count)
                {
                    cbExcepAll.Checked = true;
                }
            }
            // The display flags are read by column position: 0 dashboard, 1 grid, 2 chart. A value
            // of 1 checks the box; any other value leaves it as it is.
            if (dsNew.Tables[3].Rows.Count > 0)
            {
                if (Convert.ToInt16(dsNew.Tables[3].Rows[0][0]) == 1)
                {
                    (this.chkbxDash as CheckBox).Checked = true;
                }
                if (Convert.ToInt16(dsNew.Tables[3].Rows[0][1]) == 1)
                {
                    (this.chkbxGrid as CheckBox).Checked = true;
                }
                if (Convert.ToInt16(dsNew.Tables[3].Rows[0][2]) == 1)
                {
                    (this.chkbxChart as CheckBox).Checked = true;
                }
            }
            // The group name shown here is also the key that InsertDashboardRightsDetails sends on
            // save, so saving depends on this label having been filled.
            if (dsNew.Tables[4].Rows.Count > 0)
            {
                lblGroupName.Text = Convert.ToString(dsNew.Tables[4].Rows[0]["groupName"]);
            }
        }
    }

    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderUserGroups.Text = rm.GetString("Menu_Masters_UserGroups", ci);

        // Adds " :" after the localized caption so it reads as a field label.
        lbl_UserGroup.Text = rm.GetString("UserGroups_UserGroupName", ci) + " :";

        (this.btn_save as LinkButton).Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        (this.btn_cancel as LinkButton).Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        lblDashboardRights.Text = rm.GetString("lblDashboardRights", ci);

        lblAttendanceBoard.Text = rm.GetString("Dashboard_AttData", ci);
        lblApprovalBoard.Text = rm.GetString("Dashboard_AppData", ci);
        lblExceptionData.Text = rm.GetString("Dashboard_ExcData", ci);
        lblDisplay.Text = rm.GetString("lblDisplay", ci);

        (this.cbAttendanceAll as CheckBox).Text = rm.GetString("cbAll", ci);
        (this.cbApprovalAll as CheckBox).Text = rm.GetString("cbAll", ci);
        (this.cbExcepAll as CheckBox).Text = rm.GetString("cbAll", ci);

        (this.chkbxDash as CheckBox).Text = rm.GetString("Menu_Master_Dashboard", ci);
        (this.chkbxGrid as CheckBox).Text = rm.GetString("Dash_Grid", ci);
        (this.chkbxChart as CheckBox).Text = rm.GetString("Dash_Chart", ci);
    }
    protected void btn_cancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; any ticks changed on the page are dropped.
        Response.Redirect("TA_UI_Master_groupView.aspx");
    }
    protected void btn_save_Click(object sender, EventArgs e)
    {
        string msg = "";
        // Blocks the save when none of dashboard, grid or chart is ticked, and shows the localized
        // alert instead.
        if (!((this.chkbxDash as CheckBox).Checked) && !((this.chkbxGrid as CheckBox).Checked) && !((this.chkbxChart as CheckBox).Checked))
        {
            msg += "<script language='javascript'>";
            msg = msg + "alert('" + rm.GetString("Alert_Selectanyonedisplayoption", ci) + "');";
            msg += "</script>";
            // Registered through ScriptManager under the key "Alert", so the message also appears
            // after a partial-page postback.
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", msg, false);
        }
        else
        {
            // The three lists are written one after another, and every record gets the same three
            // display flags.
            InsertDashboardRightsDetails(chklstAttendance, "AttendanceData");
            InsertDashboardRightsDetails(chklstApproval, "ApprovalData");
            InsertDashboardRightsDetails(chklstException, "ExceptionData");
            msg += "<script language='javascript'>";
            msg = msg + "alert('" + rm.GetString("Alert_DashboardRightssavedsuccessfully", ci) + "');";
            // After the success alert, location.replace moves to the group list page so the save
            // page is replaced in the browser history.
            msg += "location.replace('TA_UI_Master_groupView.aspx');";
            msg += "</script>";
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", msg, false);
            return;
        }
    }
    /// <summary>
    /// Makes one InsertDashboardRightDetails call for every item in the list, ticked or not.
    /// Unticked boards are therefore sent with 0 rather than skipped. Each call passes the group
    /// name from lblGroupName, the item value as Int16, the three display flags, the session's
    /// EmpAutoId and the item's selected state as 1 or 0.
    /// </summary>
    private void InsertDashboardRightsDetails(CheckBoxList chkboxlist, String BoardName)
    {
        for (int i = 0; i < chkboxlist.Items.Count; i++)
        {
            objUserRight.InsertDashboardRightDetails(Convert.ToString(lblGroupName.Text), Convert.ToInt16(chkboxlist.Items[i].Value), (this.chkbxDash as CheckBox).Checked ? 1 : 0, (this.chkbxGrid as CheckBox).Checked ? 1 : 0, (this.chkbxChart as CheckBox).Checked ? 1 : 0, Convert.ToInt16(Session["EmpAutoId"]), (chkboxlist.Items[i]).Selected ? 1 : 0);
        }
    }
}
