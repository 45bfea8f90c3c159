/*
 * Lists holidays in a grid and handles temporary, permanent, single-row and restore actions, plus
 * the jumps to the add and modify pages. Page_Load runs on every request: it sets strings, the
 * client restore script, rights-based visibility and the year setting. The button handlers read
 * comma-separated holiday IDs from hdnSelectRow and check each one. Any failing ID aborts the
 * whole batch; otherwise DeleteHolidayDetails is called once with a mode word. The row-created
 * handler localizes cells, locks rows that have restricted usage and collects deleted IDs into
 * hdnDeletedData.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;
using System.Data.SqlClient;
using System.Threading;

public partial class Masters_TA_UI_Master_Holiday : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    HolidayEventData objHoliday = new HolidayEventData();
    cls_Common objCommon = new cls_Common();
    string gstrUserGroupName = string.Empty;

    /// <summary>
    /// Holds the temporary-weekday count of the last global holiday checked in btn_Restore_Click.
    /// </summary>
    int gintTempWeekdayCount = 0;
    DataSet dsYear = new DataSet();
    cls_Common objClassCommon = new cls_Common();

    LeaveEventData objLeave = new LeaveEventData();
    string strScript = string.Empty;
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Loaded from the session's EmpAutoID in Page_Load and passed to every DeleteHolidayDetails
    /// call.
    /// </summary>
    int auEmpId;
    string source_Language;
    protected override void Page_Load(object sender, EventArgs e)
    {
        {
            btn_Add.Focus();
            base.Page_Load(sender, e);

            grv_Holiday.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        
        }
        // The page check and menu load run only on first view.
        if (!Page.IsPostBack)
        {
            CheckPages(16);  // Holidays
            objCommon.menu("Configuration", "16");
        }
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
       // Page fields don't survive between requests, so rm and ci are rebuilt here. LoadStrings
       // and every handler depend on them, so this must happen before LoadStrings.
       rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        LoadStrings(ci);
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        auEmpId = Convert.ToInt32(Session["EmpAutoID"]);
        String csname1 = "RestoreAlert";
        string head = "";
        head += "<script language='javascript'>";
        // Six localized messages are passed by position to the client RestoreAlert function, so
        // their order must match its parameters.
        head += "RestoreAlert('" + rm.GetString("Alert_Norecordsfound", ci) + "','" + rm.GetString("Alert_Areyousuretorestore", ci) + "','" + rm.GetString("Alert_Selecteddataisnotindeletedstatus", ci) + "','" + rm.GetString("Alert_Selectdatatorestore", ci) + "','" + rm.GetString("Alert_Nodeletedrecordsavailable", ci) + "','" + rm.GetString("Alert_AreyousuretoDelete", ci) + "');";
        head += "</script>";
        Page.RegisterStartupScript(csname1, head);



        grv_Holiday.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        // UserRights may redirect to the landing page. The group-name block below runs after it
        // and overrides the restore and permanent-delete buttons it set.
        UserRights();
        dsYear = objClassCommon.GetYearsetting();

        // YearsettingsId is stored in session only when the year-setting query returns a row,
        // taken from the first row.
        if (dsYear.Tables.Count > 0)
        {
            if (dsYear.Tables[0].Rows.Count > 0)
            {
                Session["YearsettingsId"] = Convert.ToInt32(dsYear.Tables[0].Rows[0]["YearSettings_Id"]);
            }
        }
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // SuperAdmin sees permanent delete whatever deletePrv says. Other groups never see it,
        // even with deletePrv. Restore is hidden for both.
        if (gstrUserGroupName == "SuperAdmin")
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = true;
        }
        else
        {
            btn_Restore.Visible = false;
            btn_PermanentDelete.Visible = false;
        }
    }
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Master_HolidayAdd.aspx");
    }
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            // The selection arrives as one comma-separated string of holiday IDs.
            string[] Ids = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < Ids.Length; i++)
            {
                int intHolidayCount = objHoliday.GetRestrictedHolidayCount(Convert.ToInt32(Ids[i]));

                // One ID with restricted-holiday usage blocks the whole batch. The selection is
                // cleared and nothing is deleted.
                if (intHolidayCount > 0)
                {
                    hdnSelectRow.Value = "";
                    Message(rm.GetString("Master_Holiday_Cannot_Delete", ci));
                    return;
                }
            }
            // The original comma list goes to DeleteHolidayDetails with the TemporaryDelete mode.
            objHoliday.DeleteHolidayDetails(hdnSelectRow.Value, "TemporaryDelete",auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Holidaydeletedsuccessfully", ci), "TA_UI_Master_Holiday.aspx");
        }
        else
        {
            // With nothing selected, only a client alert is registered.
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }

    /// <summary>
    /// Same selection and restricted-usage checks as btn_Delete_Click; only the mode passed
    /// differs.
    /// </summary>
    protected void btn_PermanentDelete_Click(object sender, EventArgs e)
    {
        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] Ids = objLeave.commaStringToArray(hdnSelectRow.Value);
            for (int i = 0; i < Ids.Length; i++)
            {
                int intHolidayCount = objHoliday.GetRestrictedHolidayCount(Convert.ToInt32(Ids[i]));

                if (intHolidayCount > 0)
                {
                    hdnSelectRow.Value = "";
                    Message(rm.GetString("Master_Holiday_Cannot_Delete", ci));
                    return;
                }
            }
            objHoliday.DeleteHolidayDetails(hdnSelectRow.Value, "PermanentDelete",auEmpId);
            MessageWithRedirect(rm.GetString("Alert_Holidaydeletedsuccessfully", ci), "TA_UI_Master_Holiday.aspx");
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);
        }
    }
    protected void btn_Restore_Click(object sender, EventArgs e)
    {
        string mdateformat = Convert.ToString(Session["MDateFormat"]);
        int intGlobalMaxCount1 = 0;
        int restoreYearCount = 0;
        DataSet dsGlobalMax1 = new DataSet();
        string RestoreIDs = "";

        dsGlobalMax1 = objHoliday.MaxHoliday();

        if (dsGlobalMax1.Tables.Count > 0)
        {
            // An empty first table from MaxHoliday stops the restore. If there are no tables at
            // all, the limit stays 0.
            if (dsGlobalMax1.Tables[0].Rows.Count <= 0)
            {
                Message(rm.GetString("Alert_DefineHolidaysettingsinOrganisationSettings", ci));
                return;
            }
            // Global_Maxdays is converted through Convert.ToInt16, so it must fit in a short.
            intGlobalMaxCount1 = Convert.ToInt16(dsGlobalMax1.Tables[0].Rows[0]["Global_Maxdays"]);
        }

        if (hdnSelectRow.Value != string.Empty && hdnSelectRow.Value != null)
        {
            string[] Ids = objLeave.commaStringToArray(hdnSelectRow.Value);
            // The running total starts at the current count from HoildayCount("G") and grows with
            // each global holiday in this batch. The limit therefore applies to the batch as a
            // whole.
            restoreYearCount = objHoliday.HoildayCount("G");
            for (int i = 0; i < Ids.Length; i++)
            {
                int intHolidayID = Convert.ToInt32(Ids[i]);

                DataSet dsHoliday = new DataSet();
                dsHoliday = objHoliday.GetHolidayDetailsByHolidayID(intHolidayID);

                // IDs whose details return no row are skipped and left out of RestoreIDs.
                if (dsHoliday.Tables.Count > 0)
                {
                    if (dsHoliday.Tables[0].Rows.Count > 0)
                    {
                        string htype = Convert.ToString(dsHoliday.Tables[0].Rows[0]["Holiday_Type"]);
                        string strDesc = Convert.ToString(dsHoliday.Tables[0].Rows[0]["Holiday_Description"]);
                        string FromDate = Convert.ToString(dsHoliday.Tables[0].Rows[0]["Holiday_FromDate"]);
                        string ToDate = Convert.ToString(dsHoliday.Tables[0].Rows[0]["Holiday_ToDate"]);

                        // Only global holidays get date conversion, the temporary-weekday check
                        // and the day count. Other types go to checkHolidayRestore with their
                        // dates as stored.
                        if (htype == "Global Holiday")
                        {
                            FromDate = objCommon.DateConvertion(mdateformat, FromDate);
                            ToDate = objCommon.DateConvertion(mdateformat, ToDate);
                            gintTempWeekdayCount = objHoliday.checkHolidayTempWeekDay(FromDate, ToDate);

                            if (gintTempWeekdayCount > 0)
                            {
                                Message(rm.GetString("Alert_CannotrestoreGlobalholidayonTemporaryWeekday", ci));
                                hdnSelectRow.Value = "";

                                return;
                            }

                            DateTime strFromDate = DateTime.Parse(FromDate);
                            DateTime strToDate = DateTime.Parse(ToDate);
                            TimeSpan diff = strToDate.Subtract(strFromDate);
                            // Counts both end days. For example, a to-date two days after the
                            // from-date gives Days 2, so 3 days; with 8 already counted and a
                            // limit of 10, the total of 11 is refused.
                            int daysCount = diff.Days + 1;
                            restoreYearCount += daysCount;

                            if (restoreYearCount > intGlobalMaxCount1)
                            {
                                Message(rm.GetString("Master_Holiday_Global_Reaches_Max_Nos", ci));
                                hdnSelectRow.Value = "";
                                return;

                            }
                        }

                        // A positive result refuses the restore for any holiday type. The grid is
                        // rebound and the selection cleared.
                        int iRestore = objHoliday.checkHolidayRestore(intHolidayID, htype, FromDate, ToDate, strDesc);

                        if (iRestore > 0)
                        {
                            Message(rm.GetString("Message_Cannot_Restore", ci));
                            grv_Holiday.DataBind();
                            hdnSelectRow.Value = "";
                            return;
                        }

                        // Builds the comma list of only those IDs that passed every check.
                        if (RestoreIDs == "")
                        {
                            RestoreIDs = Ids[i];
                        }
                        else
                        {
                            RestoreIDs = RestoreIDs + "," + Ids[i];
                        }
                    }
                }
            }

            // Called once after the loop, so an earlier abort restores nothing.
            objHoliday.DeleteHolidayDetails(RestoreIDs, "Restore",auEmpId);
           
            MessageWithRedirect(rm.GetString("Alert_Holidayrestoredsuccessfully", ci), "TA_UI_Master_Holiday.aspx");

        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("DeletionRecordAlert", ci) + "')";
            strScript += "</script>";
            Page.RegisterStartupScript("DelAlert1", strScript);

        }

    }


    #region Methods

    /// <summary>
    /// The column indexes 2, 3 and 4 must match the grid's column order in the markup. The
    /// permanent-delete button reuses the btn_Delete text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_HeaderHolidays.Text = rm.GetString("Masters_Holidays_Holidays", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Delete.Text = rm.GetString("btn_Delete", ci);
        btn_PermanentDelete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci);
        btn_Restore.Text = rm.GetString("btn_Restore", ci);

        grv_Holiday.Columns[2].Caption = rm.GetString("Holidays_Date", ci);
        grv_Holiday.Columns[3].Caption = rm.GetString("Holidays_Desc", ci);
        grv_Holiday.Columns[4].Caption = rm.GetString("Holidays_Holiday_Type", ci);
    }

    /// <summary>
    /// Reads addPrv, deletePrv and modifyPrv from the first row of rights entry 16. DBNull or any
    /// value other than 1 counts as no right. With no row the user goes to the landing page.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(16, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if (!(ds_Checkuser.Tables[0].Rows[0]["addPrv"] == DBNull.Value) && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)
                {
                    btn_Add.Visible = true;
                }
                else
                {
                    btn_Add.Visible = false;
                }
                // Both branches hide btn_Delete and btn_Restore. deletePrv decides only permanent
                // delete and grid columns 0 and 8.
                if (!(ds_Checkuser.Tables[0].Rows[0]["deletePrv"] == DBNull.Value) && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)
                {
                    btn_Delete.Visible = false;
                    btn_PermanentDelete.Visible = true;
                    btn_Restore.Visible = false;
                    grv_Holiday.Columns[0].Visible = true;
                    grv_Holiday.Columns[8].Visible = true;
                   
                }
                else
                {
                    btn_Delete.Visible = false;
                    btn_PermanentDelete.Visible = false;
                    btn_Restore.Visible = false;
                    grv_Holiday.Columns[0].Visible = false;
                    grv_Holiday.Columns[8].Visible = false;
                }
                // modifyPrv shows or hides grid column 7.
                if (!(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] == DBNull.Value) && Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1)
                {
                    grv_Holiday.Columns[7].Visible = true;
                }
                else
                {
                    grv_Holiday.Columns[7].Visible = false;
                }
            }
            else
            {
                Response.Redirect("MasterLandingPage.aspx");
            }
        }

    #endregion

    protected void grv_Holiday_HtmlRowCreated(object sender, DevExpress.Web.ASPxGridViewTableRowEventArgs e)
    {
        // Runs for each data row only. It reloads rm and ci from the session for the row.
        if (e.RowType == DevExpress.Web.GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
            rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            Label lblAddAbsenceColour = (Label)grv_Holiday.FindRowCellTemplateControl((e).VisibleIndex, null, "lblIsDeleted");
            

            if (lblAddAbsenceColour != null)
            {
                // Matches either the raw "True" or the already-localized Grid_True text, and
                // colours the deleted flag red.
                if (lblAddAbsenceColour.Text == "True" || lblAddAbsenceColour.Text == rm.GetString("Grid_True", ci))
                {
                    lblAddAbsenceColour.ForeColor = System.Drawing.Color.Red;
                }
            }
            HtmlInputCheckBox chkSelect = (HtmlInputCheckBox)grv_Holiday.FindRowCellTemplateControl((e).VisibleIndex, null, "chkSelect");
            LinkButton btnDelete = (LinkButton)grv_Holiday.FindRowCellTemplateControl((e).VisibleIndex, null, "btnDelete");
                                      
            if(chkSelect != null)
            {
                 // Makes one restricted-count query per data row. A positive count disables the
                 // row checkbox and delete button, and clears the client click so no confirm
                 // appears.
                 int HolidayID=Convert.ToInt32(e.GetValue("Holiday_Id"));
                 int intHolidayCount = objHoliday.GetRestrictedHolidayCount(HolidayID);
                 if (intHolidayCount > 0)
                 {
                     chkSelect.Disabled = true;
                     btnDelete.Enabled = false;
                     btnDelete.OnClientClick = null;
                 }
                else
                 {
                     chkSelect.Disabled = false;
                     btnDelete.Enabled = true;
                 }
            }

            if (lblAddAbsenceColour != null)
            {

                // Replaces the raw True/False with localized text. Deleted rows' IDs are appended
                // to hdnDeletedData, comma-separated, unless the string already contains them.
                if (lblAddAbsenceColour.Text == "True")
                {
                    lblAddAbsenceColour.Text = rm.GetString("Grid_True", ci);
                    if (hdnDeletedData.Value == string.Empty)
                    {
                        hdnDeletedData.Value = Convert.ToString(e.GetValue("Holiday_Id"));
                    }
                    else
                    {
                        if (!(hdnDeletedData.Value.Contains(Convert.ToString(e.GetValue("Holiday_Id")))))
                        {
                            hdnDeletedData.Value = hdnDeletedData.Value + "," + Convert.ToString(e.GetValue("Holiday_Id"));
                        }
                    }
                }
                else if (lblAddAbsenceColour.Text == "False")
                {
                    lblAddAbsenceColour.Text = rm.GetString("Grid_False", ci);
                }
            }
            // Relies on gstrUserGroupName having been set in Page_Load earlier in the same
            // request. Holiday-type text is localized only for SuperAdmin.
            if (gstrUserGroupName == "SuperAdmin")
            {
                Label lblHoliday_Type = (Label)grv_Holiday.FindRowCellTemplateControl((e).VisibleIndex, null, "lblHType1");

                if (lblHoliday_Type.Text == "Global Holiday")
                {
                    lblHoliday_Type.Text = rm.GetString("Holiday_GlobalHoliday", ci);
                }
                else if (lblHoliday_Type.Text == "Restricted Holiday")
                {
                    lblHoliday_Type.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
                }

            }
        }
       
    }
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        
            LinkButton lnkModify = sender as LinkButton;
            // The row's link button carries the holiday id in CommandName.
            Int32 ids = Convert.ToInt32(lnkModify.CommandName);

            Response.Redirect("TA_UI_Master_HolidayModify.aspx?Holiday_Id=" + ids);
            
        
    }
    /// <summary>
    /// Deletes a single row from its own button, always in PermanentDelete mode. The same
    /// restricted-usage check applies first.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {
        LinkButton chk = sender as LinkButton;
        int  ids = Convert.ToInt32(chk.CommandName);
        int intHolidayCount = objHoliday.GetRestrictedHolidayCount(Convert.ToInt32(ids));

        if (intHolidayCount > 0)
        {
            hdnSelectRow.Value = "";
            Message(rm.GetString("Master_Holiday_Cannot_Delete", ci));
            return;
        }
        else
        {

            objHoliday.DeleteHolidayDetails(Convert.ToString(ids), "PermanentDelete",auEmpId);

            MessageWithRedirect(rm.GetString("Alert_Holidaydeletedsuccessfully", ci), "TA_UI_Master_Holiday.aspx");

        }
    }
}
