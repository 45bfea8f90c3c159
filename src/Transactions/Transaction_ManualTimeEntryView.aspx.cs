/*
 * Shows one manual time entry read-only, picked by the MID query value, and lets the user modify
 * it, delete it or go back to the list. On every request Page_Load checks the user group's rights
 * for the page, reads the entry id and user id, and sets language-dependent captions and
 * stylesheets. The value labels are filled from the entry's first row on the first request only.
 * The Modify and Delete handlers run on postback and read the Status label text kept from that
 * first request to decide whether an approved entry blocks them. Individual users can open only
 * their own employee's entries, and they see both buttons disabled.
 */
using System;
using System.Data;
using System.Threading;
using System.Reflection;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using BelbetixUI.BusinessAccessLayer;
using System.Data.SqlClient;
using System.Web.Services;
using System.Globalization;
using System.Web.Configuration;
using Welvelio.Attendance.BusinessAccessLayer;

public partial class Transactions_Transaction_ManualTimeEntryView : Base.BasePage 
{
   
    #region Initialize
    /// <summary>
    /// The data-access object used both to load the entry's details and to delete it, so both act
    /// on the same entry id.
    /// </summary>
    ManualEntryEventData objManualTimeEntry = new ManualEntryEventData(); 
    /// <summary>
    /// Answers two questions: the rights query, and whether the session's user group counts as an
    /// individual user (a result of 1 or more).
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights rows from UserRights; only the first row of its first table is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Chosen in Page_Load from the session's ITimeFormat: "%H:%M" gives a 24-hour pattern, and any
    /// other value gives a 12-hour pattern with an AM/PM designator.
    /// </summary>
    string NewTimeFormat = string.Empty;
    protected System.Web.UI.HtmlControls.HtmlHead Head1;
    protected System.Web.UI.WebControls.Label lbl_Error;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.WebControls.Label lbl_EmployeeId;
    protected System.Web.UI.WebControls.Label lbl_EmpId;
    protected System.Web.UI.WebControls.Label lbl_EmployeeName;
    protected System.Web.UI.WebControls.Label lbl_EmpName;
    protected System.Web.UI.WebControls.Label lbl_ManualTimeEntryDate;
    protected System.Web.UI.WebControls.Label lbl_EntryDate;
    protected System.Web.UI.WebControls.Label lbl_InDate1;
    protected System.Web.UI.WebControls.Label lbl_InDate;
    protected System.Web.UI.WebControls.Label lbl_InTime1;
    protected System.Web.UI.WebControls.Label lbl_InTime;
    protected System.Web.UI.WebControls.Label lbl_InPunchType1;
    protected System.Web.UI.WebControls.Label lbl_InPunchType;
    protected System.Web.UI.WebControls.Label lbl_OutDate1;
    protected System.Web.UI.WebControls.Label lbl_OutDate;
    protected System.Web.UI.WebControls.Label lbl_OutTime1;
    protected System.Web.UI.WebControls.Label lbl_OutTime;
    protected System.Web.UI.WebControls.Label lbl_OutPunchType1;
    protected System.Web.UI.WebControls.Label lbl_OutPunchType;
    protected System.Web.UI.WebControls.Label lbl_EntranceName1;
    protected System.Web.UI.WebControls.Label lbl_EntranceName;
    protected System.Web.UI.WebControls.Label lbl_Reason1;
    protected System.Web.UI.WebControls.Label lbl_Reason;
    protected System.Web.UI.WebControls.Label lbl_Status1;
    protected System.Web.UI.WebControls.Label lbl_Status;
    protected System.Web.UI.WebControls.Label lblEntryType;
    protected System.Web.UI.WebControls.Label lbl_EntryType;
    protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
    protected System.Web.UI.WebControls.Button btn_Modify;
    protected System.Web.UI.WebControls.Button btn_Delete;
    protected System.Web.UI.WebControls.Button btn_Cancel;
    protected System.Web.UI.WebControls.Label lbl_Header;
    protected System.Web.UI.HtmlControls.HtmlGenericControl htmlmanualView;
    protected System.Web.UI.HtmlControls.HtmlLink stylebootstrap;
    protected System.Web.UI.HtmlControls.HtmlLink stylefontawesome;
    protected System.Web.UI.HtmlControls.HtmlLink styleAdminLTE;
    protected System.Web.UI.HtmlControls.HtmlLink stylecustom;
    protected System.Web.UI.HtmlControls.HtmlLink stylefonts;
    protected System.Web.UI.WebControls.Label Label1;



    #endregion

    #region AttendanceDeclaration
    /// <summary>
    /// Page fields do not survive between postbacks, so these are rebuilt in Page_Load on every
    /// request. The click handlers then use them for their messages.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// The entry id comes from the query string and the user id from the session; both are re-read
    /// on each request so the postback handlers have them.
    /// </summary>
    long gintManualTimeEntryId, gintUserId;
    /// <summary>
    /// Filled only on the first request, so it is null during postbacks.
    /// </summary>
    DataSet dsManualTimeEntry;
    #endregion

    #region PageLoadEvent
    /// <summary>
    /// Page Load
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        #region Language_Translation
        // The session's active language names the resource set, such as Resources.Resource_AR,
        // which loadcss also tests. Captions are looked up with the thread's current culture.
        String strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        this.LoadStrings(ci);
        #endregion

        // Rights are checked first. A redirect from UserRights ends the response, so the rest of
        // the load does not run for a user without view rights.
        this.UserRights();       
        // A missing MID converts to 0, and a non-numeric one throws.
        gintManualTimeEntryId = Convert.ToInt64(Request.QueryString["MID"]);
        // The session must hold a numeric EmpAutoID, or this line throws.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
        btn_Modify.Focus();
        loadcss();

        // The session value must be present. For example, 14:05 shows as 14:05:00 under "%H:%M"
        // and as 02:05:00 PM otherwise.
        if (Session["ITimeFormat"].ToString() == "%H:%M")
        {
            NewTimeFormat = "HH:mm:ss";
        }
        else
        {
            NewTimeFormat = "hh:mm:ss tt";
        }

        // Labels are filled only on the first request. On postback they keep their text through
        // view state, and the click handlers rely on that for lbl_Status.
        if (!this.Page.IsPostBack)
        {
            this.GetManualEntryDetails();
        }

        // Runs on every request, after UserRights may have made the buttons visible, so an
        // individual user still sees them but cannot press them.
        if (objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"])) >= 1)
        {
            btn_Modify.Enabled = false;
            btn_Delete.Enabled = false;
        }
    }
    #endregion
    
    #region FillManualEntryDetails
    /// <summary>
    /// GetManualEntryDetails
    /// </summary>
    private void GetManualEntryDetails() 
    {
        dsManualTimeEntry = new DataSet();
        DataTable dt_ManualTimeEntry = new DataTable();

        // Only the first table and its first row are used. An id that matches no entry leaves
        // every label as the markup set it.
        dsManualTimeEntry = objManualTimeEntry.SelectManualEntryById(gintManualTimeEntryId);
        dt_ManualTimeEntry = dsManualTimeEntry.Tables[0];
        if (dt_ManualTimeEntry.Rows.Count > 0)
        {
            // An individual user views only their own employee's entries, as their list holds them.
            if (objCheckUser.CheckIndividualUser(Convert.ToString(Session["UserGroupName"])) >= 1 && Convert.ToInt64(dt_ManualTimeEntry.Rows[0]["Employee_Auto_Id"]) != gintUserId)
            {
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");
            }
            // Each field is copied only when it is neither DBNull nor empty, so a blank column
            // keeps the label's markup default instead of clearing it.
            if (dt_ManualTimeEntry.Rows[0]["Employee_Code_Id"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["Employee_Code_Id"].ToString() != string.Empty)
                {
                    lbl_EmpId.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["Employee_Code_Id"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["Employee_Name"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["Employee_Name"].ToString() != string.Empty)
                {
                    lbl_EmpName.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["Employee_Name"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["Mdate"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["Mdate"].ToString() != string.Empty)
                {
                    lbl_EntryDate.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["Mdate"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["InDate"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["InDate"].ToString() != string.Empty)
                {
                    lbl_InDate.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["InDate"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InTime"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InTime"].ToString() != string.Empty)
                {
                    lbl_InTime.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InTime"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InPunchType"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InPunchType"].ToString() != string.Empty)
                {
                    lbl_InPunchType.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_InPunchType"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["OutDate"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["OutDate"].ToString() != string.Empty)
                {
                    lbl_OutDate.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["OutDate"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutTime"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutTime"].ToString() != string.Empty)
                {
                    lbl_OutTime.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutTime"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutPunchType"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutPunchType"].ToString() != string.Empty)
                {
                    lbl_OutPunchType.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_OutPunchType"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Reason"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Reason"].ToString() != string.Empty)
                {
                    lbl_Reason.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Reason"]);
                    // The reason also becomes the label's tooltip, shown on hover.
                    lbl_Reason.ToolTip = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Reason"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["Entrance_Name"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["Entrance_Name"].ToString() != string.Empty)
                {
                    lbl_EntranceName.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["Entrance_Name"]);
                }
            }
            if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Status"] != DBNull.Value)
            {
                if (dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Status"].ToString() != string.Empty)
                {
                    lbl_Status.Text = Convert.ToString(dt_ManualTimeEntry.Rows[0]["ManualTimeEntry_Status"]);
                }
            }

            // A boolean column converts to "True" or "False", and DBNull converts to an empty
            // string. So anything but true, including a missing value, shows as Manual Entry.
            if (dt_ManualTimeEntry.Rows[0]["IsOnDuty"].ToString() == "True")
            {
                lbl_EntryType.Text = "On Duty";
            }
            else
            {
                lbl_EntryType.Text = "Manual Entry";
            }
        }
    }
    #endregion
    
    #region ModifyEvent
    /// <summary>
    /// Modify Event.
    /// To allow user to go to modify mode.
    /// To Modify the record.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
       
        // Status is read from the label filled on the first request. The comparison is exact and
        // case-sensitive, so only the literal text "Approved" blocks the change.
        if (lbl_Status.Text == "Approved")
        {
            this.Message(rm.GetString("Msg_ApprovedManualTimeEntryCannotbemodified", ci));
        }
        else
        {
            // The entry id is passed on as MID so the modify page opens the same entry.
            Response.Redirect("../Transactions/TA_UI_Transactions_ManualTimeEntryModify.aspx?MID=" + gintManualTimeEntryId);
        }
    }
    #endregion
    
    #region CancelEvent
    /// <summary>
    /// Cancel Event.
    /// To Discard the current and Redirect to the manual time entry list page.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Returns to the list without touching the entry.
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualTimeEntry.aspx");
    }
    #endregion

    #region LoadStrings
    /// <summary>
    /// Function to set the Culture
    /// </summary>
    /// <param name="ci">Culture Info</param>
    private void LoadStrings(CultureInfo ci)
    {
        // Each caption is looked up by key in the active language's resource set. A missing key
        // yields null, which leaves that caption empty.
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntry", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EntranceName1.Text = rm.GetString("EntranceMaster_Entrance_Name", ci);        
        lbl_InDate1.Text = rm.GetString("ManualTimeEntry_InDate", ci);
        lbl_InTime1.Text = rm.GetString("ManualTimeEntry_InTime", ci);
        lbl_InPunchType1.Text = rm.GetString("ManualTimeEntry_InPunchType", ci);
        lbl_ManualTimeEntryDate.Text = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);        
        lbl_OutDate1.Text = rm.GetString("ManualTimeEntry_OutDate", ci);
        lbl_OutTime1.Text = rm.GetString("ManualTimeEntry_OutTime", ci);
        lbl_OutPunchType1.Text = rm.GetString("ManualTimeEntry_OutPunchType", ci);
        lbl_Reason1.Text = rm.GetString("email_Reason", ci);
        lbl_Status1.Text = rm.GetString("email_Status", ci);
        lblEntryType.Text = rm.GetString("ManualTimeEntryType", ci);
        btn_Modify.Text = rm.GetString("btn_Modify", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
    }
    #endregion

    #region UserRights
    /// <summary>
    /// UserRights
    /// </summary>
    private void UserRights()
    {
        // Rights are fetched for the session's user group, and a missing group id converts to 0.
        // Only the first returned row is consulted.
        ds_Checkuser = objCheckUser.checkRights(26, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // Viewing requires viewPrv to be exactly 1. DBNull or any other value sends the user
            // back to the list, and the redirect ends the response.
            if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) != 1)
            {
                Response.Redirect("TA_UI_Transactions_ManualTimeEntry.aspx");
            }

            // Modify and Delete are shown only when their flag is exactly 1, so a DBNull flag
            // hides the button.
            if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                btn_Modify.Visible = true;
            else
                btn_Modify.Visible = false;

            if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                btn_Delete.Visible = true;
            else
                btn_Delete.Visible = false;
        }
        else
        {
            // With no rights row at all, the user goes to the transactions landing page instead of
            // the list.
            Response.Redirect("TransactionLandingPage.aspx");
        }

    }
    #endregion

    #region DeleteEvent
    /// <summary>
    /// DeleteEvent
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        string strAlert = string.Empty;
        // Uses the same exact "Approved" text check as Modify, read from the label kept since the
        // first request.
        if (lbl_Status.Text == "Approved")
        {
            this.Message(rm.GetString("Alert_ApprovedManualTimeEntryCannotbedeleted", ci));
        }
        else
        {
            // The session user's id is passed along with the entry id to the delete call.
            objManualTimeEntry.DeleteManualTimeEntry(gintManualTimeEntryId, gintUserId);

            // The confirmation is a client script that runs when the postback response loads: it
            // shows the alert, then replaces the current history entry with the list page so Back
            // does not return to the deleted entry.
            strAlert += "<script language='javascript'>";
            strAlert += "alert('" + rm.GetString("Alert_ManualTimeEntryhasbeendeletedsucessfully", ci) + "');";
            strAlert += "location.replace('TA_UI_Transactions_ManualTimeEntry.aspx')";
            strAlert += "</script>";
            // Registered under the key Alert; the page emits it once at startup of the rendered
            // response.
            Page.RegisterStartupScript("Alert", strAlert);
        }
    }
    #endregion
    #region LoadCSS

    private void loadcss()
    {
        // Repeats the resource manager setup from Page_Load, because loadcss needs the language
        // name for its own test. The Direction resource value becomes the dir attribute of
        // htmlmanualView.
        String strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        CultureInfo cssCulture = Thread.CurrentThread.CurrentCulture;

        htmlmanualView.Attributes.Add("dir", rm.GetString("Direction", cssCulture));
        // Only the exact name Resources.Resource_AR switches to the right-to-left stylesheet set;
        // every other language gets the left-to-right set. fonts.css is the same in both.
        if (strCulture == "Resources.Resource_AR")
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
    #endregion LoadCSS
}
