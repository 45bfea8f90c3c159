/*
 * Shows temporary weekday records in a DevExpress grid and lets the user filter them by date
 * range, soft-delete them, restore them or delete them permanently. On every request, Page_Load
 * loads localized strings, registers the client alert texts and applies the user's rights.
 * Selected record ids come from the client as a comma-separated string in hdnSelectRow, and the
 * button handlers pass them to TempWeekdayEvendata. Search stores the converted date filters and
 * the result set in session, then binds the grid to ObjectDataSource1. As each row is created, the
 * grid handler localizes the deleted flag, disables selection for processed rows and gathers
 * deleted ids into hdnDeletedData.
 */
using System;

using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using System.Globalization;
using System.Resources;
using System.Threading;
using DevExpress.Web;
using System.Configuration.Provider;
using DevExpress.Web.Data;

public partial class Organization_Settings_Organization_Tempweekdaylist : Base.BasePage
{
    #region Declarations
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    LeaveEventData objLeave = new LeaveEventData();
    DataSet ds_Checkuser = new DataSet();
    System.Resources.ResourceManager rm;
    System.Globalization.CultureInfo ci;
    TempWeekdayEvendata obj = new TempWeekdayEvendata();
    /// <summary>
    /// Set from Session["EmpAutoID"] on each load and passed as the acting user to the delete and
    /// restore calls.
    /// </summary>
    int UserId;
    /// <summary>
    /// gstrDateFormat comes from Session["MDateFormat"] and drives the conversion of the search
    /// dates into strStartDate and strEndDate.
    /// </summary>
    string gstrDateFormat = string.Empty, strStartDate = string.Empty, strEndDate = string.Empty;
    string source_Language = "";
    cls_Common objClassCommon = new cls_Common();
    string gstrUserGroupName  = string.Empty;
    /// <summary>
    /// Holds the result of the most recent holiday clash check made during restore.
    /// </summary>
    int gintHolidayCount = 0;
    #endregion
    #region Page Load Event
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, before the base load, because event subscriptions are not kept
        // between postbacks; without it the organization level control's click would not reach
        // btnPageButton_Click.
        ucOrganizationLevel.ehClick += new EventHandler(btnPageButton_Click);
        base.Page_Load(sender, e);
        grv_TempWeekDay.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        if (!IsPostBack)
        {
            // On first load the session date filters are cleared so that an earlier search does
            // not carry over into a fresh visit.
            CheckPages(0);
            Session["strEndDate"] = null;
            Session["strStartDate"] = null;
            objClassCommon.menu("Others", "48");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The base name of the resource set is the active language read from session, loaded from
        // the App_GlobalResources assembly; rm and ci must be set before LoadStrings and the alert
        // script below use them.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        UserId = Convert.ToInt32(Session["EmpAutoID"]);
        string strPopUp = "";
        strPopUp += "<script language='javascript'>";
        // The resource strings are placed as single-quoted JavaScript arguments, and their order
        // must match the parameter order of the client functions RestoreAlert and
        // SetAlertCheckDate.
        strPopUp += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "');";
        strPopUp += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strPopUp += "</script>";
        Page.RegisterStartupScript("RestoreAlert", strPopUp);
        // May redirect away from the page, so it runs before the group-based hiding below.
        UserRights();
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Exact, case-sensitive match; any other group name hides column 5 and the restore and
        // permanent delete buttons.
        if (gstrUserGroupName != "SuperAdmin")
        {
            grv_TempWeekDay.Columns[5].Visible = false;
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
        // The client gets the IDateFormat pattern through Hidden1, while the server uses
        // MDateFormat when converting search input.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
           btn_add.Focus();
    }
    #endregion
    #region Page Load Common For Tabe Controls
    /// <summary>
    /// Grid columns are addressed by fixed index 2 to 6, so reordering columns in the markup would
    /// put these captions on the wrong columns.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lblFilter.Text = rm.GetString("lblFilter", ci);
        lbl_Header.Text = rm.GetString("OrganizationSettings_TemporaryWeekDay_TemporaryWeekDaySetting", ci);
        btn_add.Text = "&nbsp;&nbsp" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = "&nbsp;&nbsp" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = "&nbsp;&nbsp" + rm.GetString("btn_Restore", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_PermanentDelete", ci);
        grv_TempWeekDay.Columns[2].Caption = rm.GetString("Reports_Date", ci);
        grv_TempWeekDay.Columns[3].Caption = rm.GetString("OnDuty_OutDate", ci);
        grv_TempWeekDay.Columns[4].Caption = rm.GetString("TemporaryWeekDaySetting_ClosingTime", ci);
        grv_TempWeekDay.Columns[5].Caption = rm.GetString("email_Reason", ci);
        grv_TempWeekDay.Columns[6].Caption = rm.GetString("DeleteStatus", ci);
        btn_Search.Text = "&nbsp;&nbsp" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp" + rm.GetString("btn_Clear", ci);
        lblStartDate.Text = rm.GetString("email_FromDate", ci);
        lblEndDate.Text = rm.GetString("email_ToDate", ci);
    }
    #endregion
    #region Delete Checking before Deleting all
    private string CheckDelete()
    {
        string strmsg = "";
        try
        {
           
            
        }
        catch { }
        return strmsg;
    }
    #endregion
    #region User Rights Management
    /// <summary>
    /// Reads only the first row of the first table returned for the current user group; if no row
    /// comes back, the user is sent to the landing page.
    /// </summary>
    public void UserRights()
    {
        try
        {
            ds_Checkuser = objCheckUser.checkRights(48, Convert.ToInt32(Session["userGroup_Id"]), "");
            if (ds_Checkuser.Tables[0].Rows.Count > 0)
            {
                // A null or zero view privilege redirects; any nonzero value lets the page
                // continue.
                if (ds_Checkuser.Tables[0].Rows[0]["viewPrv"] == System.DBNull.Value || Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 0)
                {
                    Response.Redirect("OrganizationLandingPage.aspx");
                }
                // Add appears only when addPrv is exactly 1; null or any other value hides it.
                if (ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_add.Visible = true;
                }
                else
                {
                    btn_add.Visible = false;
                }
                // Delete rights show the Delete button and selection column 1; Restore and
                // Permanent Delete are hidden whichever branch runs.
                if (ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Delete.Visible = true;
                    btn_PermanentDelete.Visible = false;
                    btn_Restore.Visible = false;
                    grv_TempWeekDay.Columns[1].Visible = true;
                }
                else
                {
                    btn_Delete.Visible = false;
                    btn_PermanentDelete.Visible = false;
                    btn_Restore.Visible = false;
                    grv_TempWeekDay.Columns[1].Visible = false;
                }
            }
            else
            {
                Response.Redirect("OrganizationLandingPage.aspx");
            }
        }
        catch { }
    }
    #endregion
    #region Event Common For All Controls Across The Web Pages
    /// <summary>
    /// Passes the whole comma-separated id string in one call, then reloads the page through
    /// location.replace so the grid shows the new deleted state.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty)
        {
            string[] strList = objLeave.commaStringToArray(hdnSelectRow.Value);
            obj.TemporaryDeleteTempWeekday(hdnSelectRow.Value, UserId);
            string strClientScript = "alert('" + rm.GetString("Alert_TemporaryWeekdayDeletedSuccessfully", ci) + "');location.replace('Organization_Tempweekdaylist.aspx?');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strClientScript, true);
        }
    }
        
    protected void btn_add_Click(object sender, EventArgs e)
    {
        Response.Redirect("Organization_TemporaryWeekday.aspx");
    }
    /// <summary>
    /// Same flow as soft delete, but calls the permanent delete and shows a fixed English message.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty)
        {
            string[] strList = objLeave.commaStringToArray(hdnSelectRow.Value);
            obj.PermanentDeleteTempWeekday(hdnSelectRow.Value, UserId);
            string strClientScript = "alert('Temporary Weekday deleted successfully');location.replace('Organization_Tempweekdaylist.aspx?');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strClientScript, true);
        }
    }
    /// <summary>
    /// Ids are restored one at a time, in order, and the first failed check stops the loop; for
    /// "5,7,9", if 7 fails, 5 stays restored, 7 and 9 are not, and no success alert appears.
    /// </summary>
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty)
        {
            string[] strList = objLeave.commaStringToArray(hdnSelectRow.Value);
            
            for (int i = 0; i < strList.Length; i++)
            {
                // Called with mode "R" and empty strings; a count above zero is reported with the
                // holiday-exists message.
                gintHolidayCount = obj.CheckTempWeekDayHoliday_Insert(Convert.ToInt32(strList[i]), "", "", "R", "");
                if (gintHolidayCount > 0)
                {
                    string hol = rm.GetString("TemporaryWeekDaySettingRestore_HolidayExists", ci);
                    string Msgstrscript = "alert('" + hol + "');";
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", Msgstrscript, true);
                    // Clearing the selection keeps a later postback from resubmitting the same
                    // ids.
                    hdnSelectRow.Value = string.Empty;
                    return;
                }
                // A positive count blocks the restore with the cannot-restore message, and the
                // grid is rebound before returning.
                int iCount = obj.CheckRestoreWeekdate(Convert.ToInt32(strList[i]));
                if (iCount > 0)
                {
                    string strMessage = rm.GetString("Message_Cannot_Restore", ci);
                    string strClientScript = "alert('" + strMessage + "');";
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strClientScript, true);
                    hdnSelectRow.Value = string.Empty;
                    grv_TempWeekDay.DataBind();
                    return;
                }
                obj.RestoreTempWeekday(Convert.ToString(strList[i]), UserId);
            }
            // Reached only when every selected id passed both checks and was restored.
            string action = rm.GetString("Alert_TemporaryWeekdayRestoredSuccessfully", ci);
            string strscript = "alert('" + action + "');location.replace('Organization_Tempweekdaylist.aspx?');";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "alertBox", strscript, true);
        }
    }

    #endregion
    #region searching and filtering
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        try
        {
            // Both dates are converted from the session's date pattern; an empty result is stored
            // as a null session value so that no bound applies to that side.
            strStartDate = objClassCommon.DateConvertion(gstrDateFormat, txtStartDate.Text.Trim());
            strEndDate = objClassCommon.DateConvertion(gstrDateFormat, txtEndDate.Text.Trim());
            if (strEndDate == string.Empty) Session["strEndDate"] = null;else Session["strEndDate"] = strEndDate;
            if (strStartDate == string.Empty) Session["strStartDate"] = null; else Session["strStartDate"] = strStartDate;
            DataSet ds1 = new DataSet();
            // The parent level id from session is narrowed to Int16, so a value such as 40000
            // throws an OverflowException, which is caught below and shown through Message.
            ds1 = obj.SelectTempweekday(gstrUserGroupName, (Int16)Convert.ToInt16(Session["parentLevelId"]), strStartDate, strEndDate);
            Session["WeeklyDayData"] = ds1;
            // Pointing the grid at ObjectDataSource1 makes it read the filtered data that this
            // handler has just placed in session.
            grv_TempWeekDay.DataSourceID = ObjectDataSource1.ID;
        }
        catch (Exception ex)
        {
            // Message Show
            Message(ex.Message);
        }
    }
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        try
        {
            // Resets the level filter to 0 and clears both date filters before the redirect, so
            // the reloaded list is unfiltered.
            Session["parentLevelId"] = 0;
            txtStartDate.Text = string.Empty;
            txtEndDate.Text = string.Empty;
            Session["strEndDate"] = null;
            Session["strStartDate"] = null;
            Response.Redirect("Organization_Tempweekdaylist.aspx");
        }
        catch (Exception ex)
        {
            // Message Show
            Message(ex.Message);
        }
    }
    protected void btnPageButton_Click(object sender, EventArgs e)
    {
        // Asks the client to run Loaddropdown() once the response loads, through the
        // ScriptManager, so it also works on partial postbacks.
        ScriptManager.RegisterStartupScript(this, GetType(), "showalert", "Loaddropdown();", true);
    }
    #endregion
   
        /// <summary>
        /// Builds rm and ci again itself, so localizing rows does not depend on Page_Load having
        /// set them first.
        /// </summary>
        protected void grv_TempWeekDay_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            if (e.RowType == DevExpress.Web.GridViewRowType.Data)
            {
                System.Web.UI.WebControls.Label lblIsDeleted = (System.Web.UI.WebControls.Label)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "lblIsDeleted");
                if (lblIsDeleted != null)
                {
                    // Accepts both the raw "True" and its localized text, because a later step in
                    // this handler replaces "True" with the localized string.
                    if (lblIsDeleted.Text == "True" || lblIsDeleted.Text == rm.GetString("Grid_True", ci))
                    {
                        lblIsDeleted.ForeColor = System.Drawing.Color.Red;
                    }
                }
                System.Web.UI.WebControls.Label lblTemporaryFromDate = (System.Web.UI.WebControls.Label)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "lblTemporaryFromDate");
                System.Web.UI.WebControls.Label lblclosingtime = (System.Web.UI.WebControls.Label)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "lblclosingtime");
                string fromdate = ((System.Web.UI.WebControls.Label)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "lblTemporaryFromDate")).Text;
                string closingtim = ((System.Web.UI.WebControls.Label)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "lblclosingtime")).Text;
                HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)grv_TempWeekDay.FindRowCellTemplateControl(e.VisibleIndex, null, "chkSelect");
                if (chkSelect != null)
                {
                    // Queries the processed-day count once per data row; a count above zero
                    // disables the checkbox so the row cannot be selected for delete or restore.
                    int tempWeekday_Id = Convert.ToInt32(e.GetValue("tempWeekday_Id"));
                    int ProcessedDays = obj.GetTempWeeklyOffProcessedDays(tempWeekday_Id);
                    if (ProcessedDays > 0)
                    {
                        chkSelect.Disabled = true;
                    }
                    else
                    {
                        chkSelect.Disabled = false;
                    }
                }
                #region gridcoloum assignment

                // Turns the raw boolean text into localized text; any other value is left as it
                // is.
                if (lblIsDeleted != null)
                {
                    if (lblIsDeleted.Text == "True" )
                    {
                        lblIsDeleted.Text = rm.GetString("Grid_True", ci);
                        // hdnDeletedData collects the ids of deleted rows as a comma-separated
                        // list with no duplicates.
                        if (hdnDeletedData.Value == string.Empty)
                        {
                            hdnDeletedData.Value = e.GetValue("tempWeekday_Id").ToString();
                        }
                        else
                        {
                            // Wrapping both sides in commas makes the match exact: with "3,12" and
                            // id 1, ",3,12," does not contain ",1,", so the value becomes
                            // "3,12,1", whereas a plain Contains would match the "1" in "12".
                            if (!("," + hdnDeletedData.Value + ",").Contains("," + e.GetValue("tempWeekday_Id").ToString() + ","))
                            {
                                hdnDeletedData.Value = hdnDeletedData.Value + "," + e.GetValue("tempWeekday_Id").ToString();
                            }
                        }

                    }
                    else if (lblIsDeleted.Text == "False")
                    {
                        lblIsDeleted.Text = rm.GetString("Grid_False", ci);
                    }
                }

                #endregion
            }
        }
}
