/*
 * Shows one manual time entry for sanction and lets the signed-in user set its status and remarks.
 * On first load, Page_Load fills the status list by the user's role, then
 * ManualEntrySanctionViewDetails reads the entry named by the ManualTimeEntry_Id query value,
 * fills the labels and locks or unlocks the controls by the entry's stored status. Save reloads
 * the entry, checks that a status was chosen, writes the update and emits a script that alerts and
 * goes back to the sanction list. Fields are rebuilt on every request, so anything needed on
 * postback is read again from the query string, session or view state.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using Base;

public partial class Transactions_TA_UI_Transactions_ManualTimeEntrySanctionModify : BasePage
{
    /// <summary>
    /// Built in every Page_Load before LoadStrings or any handler reads it, so every resource
    /// lookup depends on Page_Load running first.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private string strSetAlert;
    private int gintManualTimeEntry_Id;
    private int gintEmployee_Id;

    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Filled in Page_Load and read again in ManualEntrySanctionViewDetails, so that method must
    /// run after the sanction count query; it is only filled on first load.
    /// </summary>
    DataSet dsRecordsCount = new DataSet();
    DataSet dsManualTimeEntrySanctionView = new DataSet();
    DataTable dtManualEntrySanctionView = new DataTable();
    /// <summary>
    /// Holds the entry's stored status, taken from the database row rather than from the control,
    /// so Save compares against the saved state.
    /// </summary>
    string gstrStatus = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;
    string strManualTimeEntryDate = string.Empty;
    string strInEntry = string.Empty;
    string strOutEntry = string.Empty;
    string strStatus = string.Empty;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        string strCurrentCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session's active language value is used as the resource base name inside
        // App_GlobalResources, while lookups use the thread's current culture.
        rm = new ResourceManager(strCurrentCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);

        // Runs on every request, postbacks included, so the maximum length script is registered
        // again each time; the field starts null and += treats it as empty.
        strSetAlert += "<script language='javascript'>";
        strSetAlert += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strSetAlert += "</script>";
        this.Page.RegisterStartupScript("MaxLengthh", strSetAlert);

        if (!IsPostBack)
        {
            // A missing query value converts to 0, which then loads the entry with id 0.
            gintManualTimeEntry_Id = Convert.ToInt32(Request.QueryString["ManualTimeEntry_Id"]);

            //common start
            DataSet dsReportingToCount = new DataSet();
            dsReportingToCount = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));
            // Assumes the count query always returns one row; a positive count gives the three
            // reporting-to options.
            if (Convert.ToInt32(dsReportingToCount.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {
                //Banker Id logged in
                rblStatus.Items.Clear();
                rblStatus.Items.Insert(0, "Forwarded");
                rblStatus.Items.Insert(1, "Pending");
                rblStatus.Items.Insert(2, "Rejected");
            }
            // Checked after the reporting-to count, so a user who is both gets only Approved and
            // Rejected because this clear runs last.
            dsRecordsCount = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));
            if (Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {
                //Approver Id logged in
                rblStatus.Items.Clear();
                rblStatus.Items.Insert(0, "Approved");
                rblStatus.Items.Insert(1, "Rejected");
            }
            //common end

            ManualEntrySanctionViewDetails();
        }
    }

    /// <summary>
    /// Applies the SuperAdmin override, loads the entry's row and sets labels and control locks; it
    /// reads Rows[0] directly and needs the sanction count already loaded.
    /// </summary>
    private void ManualEntrySanctionViewDetails()
    {
        //View start
        DataSet dsGroupName = new DataSet();
        dsGroupName = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        if (dsGroupName.Tables[0].Rows.Count > 0)
        {
            // SuperAdmin replaces any role-based list with all four statuses and unlocks both
            // controls.
            if (dsGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin")
            {
                //superadmin is there
                rblStatus.Items.Clear();
                rblStatus.Items.Insert(0, "Approved");
                rblStatus.Items.Insert(1, "Forwarded");
                rblStatus.Items.Insert(2, "Pending");
                rblStatus.Items.Insert(3, "Rejected");
                rblStatus.Enabled = true;
                txtRemarks.ReadOnly = false;
            }
            else
            {
            }
        }
        else
        {
        }

        dsManualTimeEntrySanctionView = objManualEntryEventData.SelectManualEntryById(gintManualTimeEntry_Id);
        dtManualEntrySanctionView = dsManualTimeEntrySanctionView.Tables[0];

        // Kept in view state so the code and load-time status survive postbacks.
        ViewState["Employee_code_Id"] = dtManualEntrySanctionView.Rows[0]["Employee_Code_Id"].ToString();
        lbl_EmployeeName.Text = dtManualEntrySanctionView.Rows[0]["Employee_Name"].ToString();
        lblManualTimeEntry_Date.Text = dtManualEntrySanctionView.Rows[0]["MDate"].ToString();

        if (!(dtManualEntrySanctionView.Rows[0]["InDate"] == DBNull.Value) && dtManualEntrySanctionView.Rows[0]["InDate"].ToString() != string.Empty)
        {
            // Joins the parsed date in the current culture's short format with the raw time text;
            // for example, an InDate of 2021-03-05 00:00 and an in time of 09:30 give 3/5/2021
            // 09:30 under en-US.
            lblInDateTime.Text = DateTime.Parse(dtManualEntrySanctionView.Rows[0]["InDate"].ToString()).ToShortDateString() + " " + dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_InTime"].ToString();
        }
        if (!(dtManualEntrySanctionView.Rows[0]["OutDate"] == DBNull.Value) && dtManualEntrySanctionView.Rows[0]["OutDate"].ToString() != string.Empty)
        {
            lblOutDateTime.Text = DateTime.Parse(dtManualEntrySanctionView.Rows[0]["OutDate"].ToString()).ToShortDateString() + " " + dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_OutTime"].ToString();
        }

        gstrStatus = dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString();
        lblReason.Text = dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Reason"].ToString();

        //common start
        txtRemarks.Text = dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Remarks"].ToString();
        ViewState["StatusOnLoad"] = dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString();
        //common end

        if (dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString() == "Pending")
        {
            // Pending stays editable; only the selection is set.
            rblStatus.SelectedValue = "Pending";
        }
        else if (dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString() == "Forwarded")
        {
            //Approver Id logged in
            if (Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["RecordsCount"]) > 0)
            {
                //Approver Id logged in can change the status
            }
            //Banker Id logged in can not change the status
            else
            {
                // Reached only when the sanction count is zero, so a forwarded entry is locked for
                // non-approvers, while approvers keep both controls open with nothing preselected.
                rblStatus.SelectedValue = "Forwarded";
                rblStatus.Enabled = false;
                txtRemarks.ReadOnly = true;
            }
        }
        else if (dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString() == "Rejected")
        {
            rblStatus.SelectedValue = "Rejected";
            rblStatus.Enabled = false;
            txtRemarks.ReadOnly = true;
        }
        else if (dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString() == "Approved")
        {
            rblStatus.SelectedValue = "Approved";
            rblStatus.Enabled = false;
            txtRemarks.ReadOnly = true;
        }

        //common start
        if (dsGroupName.Tables[0].Rows.Count > 0)
        {
            // Repeated after the status branches so a SuperAdmin gets the controls back even when
            // the stored status locked them.
            if (dsGroupName.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin")
            {
                //superadmin is there
                rblStatus.Enabled = true;
                txtRemarks.ReadOnly = false;
            }
        }
        //common end
        //View end
    }

    /// <summary>
    /// Fills captions from the resource manager; must run after rm is created in Page_Load.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntrySanction", ci);
        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_ManualTimeEntryDate.Text = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        lbl_InEntry.Text = rm.GetString("ManualTimeEntrySanction_InEntry", ci);
        lbl_OutEntry.Text = rm.GetString("ManualTimeEntrySanction_OutEntry", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        btn_Save.Text = rm.GetString("btn_Save", ci);
        // Leading non-breaking spaces pad the caption before the localized Back text.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }

    #region Button Click
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            // Instance fields are reset on postback, so the id is read again from the query
            // string.
            gintManualTimeEntry_Id = Convert.ToInt32(Request.QueryString["ManualTimeEntry_Id"]);

            dsManualTimeEntrySanctionView = objManualEntryEventData.SelectManualEntryById(gintManualTimeEntry_Id);
            dtManualEntrySanctionView = dsManualTimeEntrySanctionView.Tables[0];
            strEmployeeName = dtManualEntrySanctionView.Rows[0]["Employee_Name"].ToString();
            strManualTimeEntryDate = dtManualEntrySanctionView.Rows[0]["MDate"].ToString();

            // The stored status is read again from the database so the approved check below uses
            // the current saved value.
            gstrStatus = dtManualEntrySanctionView.Rows[0]["ManualTimeEntry_Status"].ToString();

            if (rblStatus.SelectedValue != string.Empty)
            {
                strStatus = rblStatus.SelectedValue;
            }
            else
            {
                strStatus = string.Empty;
            }

            // An empty selection shows the choose-option message and ends without any update.
            if (strStatus == string.Empty)
            {
                lbl_Error.Text = rm.GetString("Msg_ChooseOption", ci);
                return;
            }

            int iRowAffected = 0;

            //Skip only when an already approved entry is approved again
            if (!(gstrStatus == "Approved" && strStatus == "Approved"))
            {
                // Writes the chosen status, the remarks text and the session's EmpAutoId as the
                // acting employee.
                iRowAffected = objManualEntryEventData.UpdateManualTimeEntrySanction(gintManualTimeEntry_Id, strStatus, txtRemarks.Text, Convert.ToInt32(Session["EmpAutoId"]));
                if (iRowAffected > 0)
                {
                    lbl_Error.Text = rm.GetString("lbl_Error", ci);
                    return;
                }
            }

            // Reached when no update ran or the update returned zero or fewer rows; the alert then
            // replaces the current history entry with the sanction list page.
            string strScript = string.Empty;
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_ManualTimeEntrySanctionApplicationSaved", ci) + "');";
            strScript += "location.replace('TA_UI_Transactions_ManualTimeEntrySanction.aspx');";
            strScript += "</script>";
            this.Page.RegisterStartupScript("AlertMTAdd9975466", strScript);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Goes back to the sanction list without saving anything.
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualTimeEntrySanction.aspx");
    }
    #endregion
}
