/*
 * Shows one additional weekly-off record, chosen by the AddlWeekoff_Id query-string value, with
 * localized captions, and offers modify, back, soft delete, restore and permanent delete actions.
 * Page_Load builds the resource manager from the session language and applies the group's rights
 * through UserRights. It then loads the record and keeps its raw day and week in ViewState for the
 * restore check on postback. Button visibility is set in layers: rights, then the SuperAdmin
 * group, then the record's deleted flag. The handlers rely on Page_Load having refilled the record
 * id and audit id on the same request.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Data;
public partial class Organization_Settings_Organization_AddlWeekoffView : Base.BasePage
{
    AddlWeekOffEventData objAddlWeekOff = new AddlWeekOffEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();

    int auditEmpId;
    ResourceManager rm;
    CultureInfo ci;
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Fields are not kept between requests, so this is 0 until Page_Load reads the query string;
    /// click handlers run after Page_Load and use that value.
    /// </summary>
    int intAddlWeekoffID = 0;
    int levelId = 0;
    string gstrUserGroupName = string.Empty;
    protected override void Page_Load(object sender, EventArgs e)
    {

        base.Page_Load(sender, e);
        string strCurrentCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is used as the resource base name inside the
        // App_GlobalResources assembly, while ci comes from the thread culture; every GetString
        // call in the page needs rm set here first.
        rm = new ResourceManager(strCurrentCulture, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        LoadStrings(ci);
        auditEmpId = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs before the group check, so it decides Save and Delete visibility and may redirect
        // away before the record is loaded.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // The comparison is exact and case-sensitive; any other group hides restore, permanent
        // delete and the deleted-status labels.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = true;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
            lblDeleted.Visible = false;
            lblDeletedData.Visible = false;
        }
        // If confirm returns false, the click returns false and no postback is sent.
        btn_Delete.Attributes.Add("onclick", "return confirm('" + rm.GetString("Alert_AreYousuretodeletetheRecord", ci) + "')");
        btn_Restore.OnClientClick = "return confirm('" + rm.GetString("Alert_Areyousuretorestore", ci) + "')";
        btn_PermanentDelete.OnClientClick = "return confirm('" + rm.GetString("Alert_AreyouwantDeleteRecordPermanently", ci) + "')";

        try
        {
            // A missing parameter converts to 0, while a non-numeric one throws and lands in the
            // empty catch, leaving the data labels blank.
            intAddlWeekoffID = Convert.ToInt32(Request.QueryString["AddlWeekoff_Id"]);

            DataSet StateDS = new DataSet();
            StateDS = objAddlWeekOff.Select_AddlWeekoffdetails_view(intAddlWeekoffID, gstrUserGroupName);
            // Only the first row of the first table is read; an empty result throws and the catch
            // leaves the remaining labels unset.
            lbl_LevelName.Text = StateDS.Tables[0].Rows[0]["Name"].ToString();
            // The stored English values, not the localized label texts, are kept so
            // btn_Restore_Click can send them to CheckRestoreAddlWeekoff.
            ViewState["Addl_WeekOff_Day"] = StateDS.Tables[0].Rows[0]["Addl_WeekOff_Day"].ToString();
            ViewState["Addl_WeekOff_Week"] = StateDS.Tables[0].Rows[0]["Addl_WeekOff_Week"].ToString();
            string WeekDays = StateDS.Tables[0].Rows[0]["Addl_WeekOff_Day"].ToString();

            // Each stored day name is also its resource key; a value matching no case leaves
            // lbl_Day unchanged.
            switch (WeekDays)
            {
                case "Sunday":
                    lbl_Day.Text = rm.GetString("Sunday", ci);
                    break;
                case "Monday":
                    lbl_Day.Text = rm.GetString("Monday", ci);
                    break;
                case "Tuesday":
                    lbl_Day.Text = rm.GetString("Tuesday", ci);
                    break;
                case "Wednesday":
                    lbl_Day.Text = rm.GetString("Wednesday", ci);
                    break;
                case "Thursday":
                    lbl_Day.Text = rm.GetString("Thursday", ci);
                    break;
                case "Friday":
                    lbl_Day.Text = rm.GetString("Friday", ci);
                    break;
                case "Saturday":
                    lbl_Day.Text = rm.GetString("Saturday", ci);
                    break;
            }
            WeekDays = StateDS.Tables[0].Rows[0]["Addl_WeekOff_Week"].ToString();
            // Stored week texts contain a space while the keys do not, e.g. "Second Week" looks up
            // "SecondWeek".
            switch (WeekDays)
            {
                case "First Week":
                    lbl_Week.Text = rm.GetString("FirstWeek", ci);
                    break;
                case "Second Week":
                    lbl_Week.Text = rm.GetString("SecondWeek", ci);
                    break;
                case "Third Week":
                    lbl_Week.Text = rm.GetString("ThirdWeek", ci);
                    break;
                case "Fourth Week":
                    lbl_Week.Text = rm.GetString("FourthWeek", ci);
                    break;
                case "Fifth Week":
                    lbl_Week.Text = rm.GetString("FifthWeek", ci);
                    break;
            }
            // Read through Convert.ToInt16, so a value outside the Int16 range throws and is
            // swallowed by the catch.
            levelId = Convert.ToInt16(StateDS.Tables[0].Rows[0]["LevelId"]);
            // A DBNull value turns into an empty string, which skips this block and keeps the
            // visibility set earlier.
            if (StateDS.Tables[0].Rows[0]["Isdeleted"].ToString() != "")
            {
                lblDeletedData.Text = StateDS.Tables[0].Rows[0]["Isdeleted"].ToString();
                // Both the raw and the localized form are accepted: a deleted record hides Delete,
                // a live one hides Restore.
                if (lblDeletedData.Text == "True" || lblDeletedData.Text == rm.GetString("Grid_True", ci))
                {
                    btn_Delete.Visible = false;

                }
                else if (lblDeletedData.Text == "False" || lblDeletedData.Text == rm.GetString("Grid_False", ci))
                {
                    btn_Restore.Visible = false;
                }
                // Convert true and false into the localized texts
                if (lblDeletedData.Text == "True")
                {
                    lblDeletedData.Text = rm.GetString("Grid_True", ci);
                }
                else if (lblDeletedData.Text == "False")
                {
                    lblDeletedData.Text = rm.GetString("Grid_False", ci);
                }
            }
        }
        catch
        {

        }
    }
    /// <summary>
    /// Redirect to the page that modifies the additional weekly off.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // The id passed on is the one Page_Load read from the query string on this postback.
        Response.Redirect("Organization_AddlWeekoff_Modify.aspx?AddlWeekoff_Id=" + intAddlWeekoffID);
    }
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_AddlWeekoff.aspx");
    }
    /// <summary>
    /// To Delete the Addl Weekly off details
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        try
        {
            // The audit id from the session is recorded with the soft delete; location.replace
            // then swaps this page for the list in the browser history.
            objAddlWeekOff.TemporaryDelete_AddlWeekoffInView(intAddlWeekoffID, auditEmpId);
            string alertmsg = "alert('" + rm.GetString("Alert_Deleted_Sucessfully", ci) + "');location.replace('Organization_AddlWeekoff.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", alertmsg, true);

        }
        catch
        {

        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        int Status = 0;
        // Any status above 0 blocks the restore and shows a message instead. The ViewState entries
        // exist only if Page_Load read the record on the first request.
        Status = objAddlWeekOff.CheckRestoreAddlWeekoff(intAddlWeekoffID, ViewState["Addl_WeekOff_Day"].ToString(), ViewState["Addl_WeekOff_Week"].ToString(), "V");
        if (Status > 0)
        {
            lblError.Text = rm.GetString("Message_Cannot_Restore", ci);
        }
        else
        {
            objAddlWeekOff.Restore_AddlWeekoffInView(intAddlWeekoffID, auditEmpId);
            // Redirects only after a successful restore; the blocked case stays on this page with
            // lblError filled.
            Response.Redirect("Organization_AddlWeekoff.aspx");
        }
    }
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        try
        {
            // Uses the same success alert and list redirect as the soft delete.
            objAddlWeekOff.PermanentDelete_AddlWeekoffInView(intAddlWeekoffID, auditEmpId);
            string alertmsg = "alert('" + rm.GetString("Alert_Deleted_Sucessfully", ci) + "');location.replace('Organization_AddlWeekoff.aspx');";
            Page.ClientScript.RegisterStartupScript(GetType(), "alertBox", alertmsg, true);
        }
        catch
        {

        }
    }
    /// <summary>
    /// Load the Language while changing Culture
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {

        // Fills the fixed captions on every request, before the record is loaded.
        lbl_Level.Text = rm.GetString("LevelDetails_LevelName", ci);
        lbl_WeekDay.Text = rm.GetString("AdditionalWeeklyOff_SelectedWeek", ci);
        lbl_Weekoff.Text = rm.GetString("AdditionalWeeklyOff_WeeklyOffDay", ci);
        lbl_Header.Text = rm.GetString("Org_Additional_Weeklyoff", ci);

        btn_Save.Text = rm.GetString("btn_Modify", ci);
        // Leading non-breaking spaces pad the button captions.
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        btn_Restore.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Restore", ci);
        lblDeleted.Text = rm.GetString("DeleteStatus", ci);

    }
    private void UserRights()
    {
        try
        {
            // Only the first row of the rights result is used; with no rows, no visibility changes
            // and no redirect happen.
            ds_Checkuser = objCheckUser.checkRights(49, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                // The DBNull test comes first because Convert.ToInt32 throws on DBNull; any value
                // other than 1 hides Save.
                if (ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    btn_Save.Visible = true;
                }
                else
                {
                    btn_Save.Visible = false;
                }
                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Delete.Visible = true;
                    //To display Delete Button only if the role specified
                }
                else
                {
                    btn_Delete.Visible = false;
                }
                // A missing or non-1 view right sends the user back to the list page.
                if (!(ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1))
                {
                    Response.Redirect("Organization_AddlWeekoff.aspx");
                }
            }
        }
        catch { }
    }
}
