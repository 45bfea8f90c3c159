/*
 * Shows a popup grid of manual time entries awaiting sanction and lets the user set the selected
 * entries to Pending, Approved, Forwarded or Rejected. Page_Load checks the license and the user's
 * view rights, then reads the filters from the query string. On the first request it checks the
 * company's approval setting, falls back to the active year's bounds for missing dates, and binds
 * the grid. The bound DataTable is kept in Session["DataManualEntrySanction"], and its
 * SelectedRecords column records the checkbox choices across postbacks and grid pages. The status
 * buttons send the selected rows as XML to UpdateManualTimeEntrySanction_Group, then either return
 * to the sanction list or report entries that were already processed.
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
using System.Threading;
using System.Resources;
using System.Reflection;
using System.IO;

public partial class Transactions_PopUpManualTimeEntryApproval : Base.BasePage
{
    #region DECLARATION
    /// <summary>
    /// Data-access and helper objects used by the handlers below; a new set is built for each
    /// request, since ASP.NET creates a new page instance per request.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    cls_Common objcls_Common = new cls_Common();

    /// <summary>
    /// Resource manager and culture set in Page_Load; every localized string on the page, including
    /// the alerts and grid labels, is read through these two.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    Rpt_Common rptcommon = new Rpt_Common();

    /// <summary>
    /// Holds the grid's rows only for the current request; the copy that survives postbacks is the
    /// one stored in Session["DataManualEntrySanction"].
    /// </summary>
    DataTable dtManualEntrySanctionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    DataSet ds_Checkuser = new DataSet();

    int vmonthValue;
    string startDate;
    /// <summary>
    /// checkRecordExists decides whether BindManualEntrySanctionDetails restores the header
    /// checkbox. CheckGrid is set by UpdatedManualTimeEntryStatus only when at least one row is
    /// selected, and the button handlers read it afterwards.
    /// </summary>
    bool checkRecordExists, CheckGrid = false,statusProcess=false;
    int intCount;
    string strSwipeCard = "";

    /// <summary>
    /// These filter values do not survive a postback as fields, so Page_Load reads them again from
    /// the query string on every request.
    /// </summary>
    private int EmployeeCategory;
    private int EmployeeType;
    private string endDate;
    private string gstrDateFormat;
    private string LevelId;
    private string Status; 
    private string From_Date; 
    private string To_Date; 
    private string StartMonth;
    private string EndMonth;
    private string StartYear;
    private string EndYear; 
    private string EmployeeID;
    private string EmployeeName; 
    #endregion


    #region page Load
    /// <summary>
    /// This event will occur on page load
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page load runs first, before the license check and the reads of session values
        // below.
        base.Page_Load(sender, e);

        int intchk = 0;
        // License check for this page (id 98). A result of 0 skips all page setup and runs only
        // the else branch, which just closes the hosting modal.
        intchk = objcls_Common.CheckPageExistsInLicense(98);
        if (intchk != 0)
        {
        #region Defaulr Settings
        string languageToLoad = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name comes from the active language stored in the session, and the
        // strings are loaded from the App_GlobalResources assembly.
        rm = new ResourceManager(languageToLoad, Assembly.Load("App_GlobalResources"));
        ci =  Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        string strScript = string.Empty;
        strScript += "<script language='javascript'>";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        // Passes localized confirmation and selection messages to client-side functions. The text
        // is joined inside single-quoted JavaScript strings, so the resource text is embedded as
        // is.
        strScript = strScript + "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" + rm.GetString("Alert_SelectItemsToDelete") + "','" + rm.GetString("Alert_ConfirmDeletePermanent") + "','" + rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" + rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";
        strScript += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        #endregion

        // Runs before the query string is read; a user without view rights is redirected to the
        // landing page.
        UserRights();

        // Status, FromDate, ToDate, EmpId, EmpName, EmpCategory and EmpType must all be present in
        // the query string, and EmpCategory and EmpType must parse as integers; SwipeCard is
        // optional because Convert.ToString turns a missing value into an empty string.
        Status = Request.QueryString["Status"].ToString();
        From_Date = Request.QueryString["FromDate"].ToString();
        To_Date = Request.QueryString["ToDate"].ToString();
        EmployeeID = Request.QueryString["EmpId"].ToString();
        EmployeeName = Request.QueryString["EmpName"].ToString();
        EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
        EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"].ToString());

        strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);

        // Builds the level filter from the session's parent level and level rights. A result of
        // "0" is turned into null further down.
        LevelId = rptcommon.getNodes(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        gstrDateFormat = Session["MDateFormat"].ToString();

        // Only non-empty dates are converted with the session date format; empty ones are filled
        // from the year settings later, on the first request only.
        if (From_Date != string.Empty)
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }
        if (To_Date != string.Empty)
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        #region Check Company Level

        // The approval check, year settings and grid binding run only on the first request;
        // postbacks reuse the table kept in session.
        if (!IsPostBack)
        {
            string vApprovalStatus = string.Empty;
            string vModule;
            string strScript3 = "";
            strScript3 += "<script language='javascript'>";
            
            int selectedLevelId = 0;
            bool bApprovalSetting = true;
            vModule = "ManualEntry";

            // A missing or zero parent level means no company is selected, so the page alerts,
            // closes the parent window's #myModal dialog and stops before binding anything.
            if (Session["parentLevelId"] == null)
            {
                bApprovalSetting = false;
            }
            else
            {
                if (Convert.ToInt32(Session["parentLevelId"]) == 0)
                {
                    bApprovalSetting = false;
                }
            }

            if (bApprovalSetting == false)
            {
                Div1.Visible = false;
                strScript3 = strScript3 + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');parent.$('#myModal').modal('hide');";
                strScript3 += "</script>";
                Page.RegisterStartupScript("AlertManualApproval", strScript3);
                return;
            }
            else
            {
                // Resolves the company above the session's level, then reads that company's
                // ManualEntry approval flag.
                selectedLevelId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));   //To get Company Level ID
                vApprovalStatus = GetApprovalStatus(selectedLevelId, vModule);
                // Only "ApprovalNotRequired" and "NotDefined" stop the page. "ApprovalRequired",
                // or an empty result from GetApprovalStatus, continues to the grid.
                if (vApprovalStatus == "ApprovalNotRequired")
                {
                    vApprovalStatus = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    Div1.Visible = false;
                    strScript3 = strScript3 + "alert('" + vApprovalStatus + "');parent.$('#myModal').modal('hide');";
                    strScript3 += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strScript3);
                    return;
                }
                else if (vApprovalStatus == "ApprovalRequired")
                {

                }
                else if (vApprovalStatus == "NotDefined")
                {
                    vApprovalStatus = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    Div1.Visible = false;
                    strScript3 = strScript3 + "alert('" + vApprovalStatus + "');parent.$('#myModal').modal('hide');";
                    strScript3 += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", strScript3);
                    return;
                }
            }
        #endregion

            gstrDateFormat = Session["MDateFormat"].ToString();

            // An active year-settings row is required; with none, the method returns without
            // binding the grid.
            dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
            if (dsYearSetting.Tables[0].Rows.Count <= 0)
                return;
            StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            vmonthValue = MonthValue(StartMonth);
            // Builds an M/d/yyyy start date; for StartMonth "April" and StartYear "2023" this
            // gives "4/1/2023". An unknown month name gives a month of 0.
            startDate = vmonthValue + "/1" + "/" + StartYear;
            EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
            vmonthValue = MonthValue(EndMonth);
            int endYearValue;
            int lastDay = 31;
            // The last day is taken from the calendar only for a valid month and year; otherwise
            // it stays 31. For EndMonth "February" and EndYear "2024", DaysInMonth returns 29 and
            // endDate becomes "2/29/2024".
            if (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999)
                lastDay = DateTime.DaysInMonth(endYearValue, vmonthValue);
            endDate = vmonthValue + "/" + lastDay + "/" + EndYear;

            // A level of "0" becomes null before it is passed to the data query.
            if (LevelId == "0")
            {
                LevelId = null;
            }
            // The placeholder text of the status dropdown is mapped to "All".
            if (Status == "-Select Status-")
            {
                Status = "All";
            }
            // Missing date filters default to the active year's start and end dates built above.
            if (From_Date == string.Empty)
            {
                From_Date = startDate;
            }
            if (To_Date == string.Empty)
            {
                To_Date = endDate;
            }

            BindManualEntrySanctionDetails();

            // Hides the button for the status already being viewed; viewing Approved hides
            // Forwarded as well.
            if (Status == "Pending")
            {
                btnPending.Visible = false;
            }
            else if (Status == "Approved")
            {
                btnApproved.Visible = false;
                btnForwarded.Visible = false;
            }
            else if (Status == "Forwarded")
            {
                btnForwarded.Visible = false;
            }
            else if (Status == "Rejected")
            {
                btnReject.Visible = false;
            }

        }
        // Set only after the first-request bind, so during that bind the header checkbox is not
        // restored from the session.
        checkRecordExists = true;
        }
        else
        {
            string strScript3 = "";
            strScript3 += "<script language='javascript'>";
            strScript3 += "parent.$('#myModal').modal('hide');</script>";
            Page.RegisterStartupScript("AlertManualApproval", strScript3);
        }

    }
    #endregion

    #region Get Company Level ID
    /// <summary>
    /// Returns the LevelID of the first row from GetOrgParentLevels, after
    /// GetOrgParentLevels_FromID has been called on the same object with the employee's level. It
    /// returns 0 when the result is null or has no rows.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objLevelsEventData = new org_levelsEventData();
        objLevelsEventData.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsParent = new DataSet();
        dsParent = objLevelsEventData.GetOrgParentLevels();

        int companyId = 0;
        if (dsParent != null)
        {
            if (dsParent.Tables[0].Rows.Count > 0)
            {
                companyId = Convert.ToInt32(dsParent.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return companyId;
    }
    #endregion

    #region Get  Approval Status
    /// <summary>
    /// Returns "ApprovalRequired" when the approval-settings license (id 228) check does not return
    /// 1. Otherwise it reads the company's settings row and uses the column named by strModule:
    /// false gives "ApprovalNotRequired", true gives "ApprovalRequired", and no row gives
    /// "NotDefined". A null result or one with no tables leaves an empty string.
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int intchk = 0;
        intchk = objcls_Common.CheckPageExistsInLicense(228);
        string strApprovalSettingStatus = string.Empty;
        if (intchk == 1)
        {
            DataSet dsSatus = new DataSet();
            ShiftEvenData objShiftEventData = new ShiftEvenData();
            dsSatus = objShiftEventData.SelectApprovalSettings(intCompanyId);
            if (dsSatus != null)
            {
                if (dsSatus.Tables.Count > 0)
                {
                    if (dsSatus.Tables[0].Rows.Count > 0)
                    {
                        // The module name selects the column, so the settings table must have a
                        // boolean-convertible column with that exact name, here "ManualEntry".
                        if (!Convert.ToBoolean(dsSatus.Tables[0].Rows[0][strModule]))
                        {
                            strApprovalSettingStatus = "ApprovalNotRequired";
                        }
                        else
                        {
                            strApprovalSettingStatus = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        strApprovalSettingStatus = "NotDefined";
                    }
                }
            }
        }
        else
        {
            strApprovalSettingStatus = "ApprovalRequired";
        }
        return strApprovalSettingStatus;
    }
    #endregion

    #region BindManualEntrySanctionDetails

    /// <summary>
    /// To Get Manual Time Entry Sanction Details
    /// </summary>

    public void BindManualEntrySanctionDetails()
    {

        // Users in the SuperAdmin group, or with HasSpecialRights "True", get the super-admin
        // query, which takes the dates as strings. Everyone else gets dates parsed with the
        // invariant culture, which reads the M/d/yyyy strings built in Page_Load. Both branches
        // store the row count and the table in session for the postback handlers.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetManualEntrySanctionDetailsForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID,EmployeeName, EmployeeCategory, EmployeeType, From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
        }
        else
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetManualEntrySanctionDetails(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID,EmployeeName, EmployeeCategory, EmployeeType, Convert.ToDateTime(From_Date, CultureInfo.InvariantCulture), Convert.ToDateTime(To_Date, CultureInfo.InvariantCulture), strSwipeCard, Convert.ToString(Session["UserGroupName"]), Convert.ToInt16(Session["parentLevelId"]));
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
        }

        // An empty result is still bound, so the grid shows its empty-data content, but the status
        // buttons and the remarks box are hidden and checkRecordExists is cleared.
        if (dtManualEntrySanctionView.Rows.Count > 0)
        {
            gdManualEntrySanctionView.DataSource = dtManualEntrySanctionView;
            gdManualEntrySanctionView.DataBind();
        }
        else
        {
            gdManualEntrySanctionView.DataSource = dtManualEntrySanctionView;
            gdManualEntrySanctionView.DataBind();
            btnApproved.Visible = false;
            btnForwarded.Visible = false;
            btnPending.Visible = false;
            btnReject.Visible = false;

            lblRemarks.Visible = false;
            txtRemarks.Visible = false;
            checkRecordExists = false;
        }

        if (checkRecordExists == true)
        {
            CheckBox chkGrdManualEntryAll = new CheckBox();
            // Restores the header "checkall" box from the session after binding, since DataBind
            // recreates the header row.
            chkGrdManualEntryAll = (CheckBox)gdManualEntrySanctionView.HeaderRow.Cells[0].FindControl("checkall");
            chkGrdManualEntryAll.Checked = Convert.ToBoolean(Session["SelectAllStatus"].ToString());
        }
    }
    #endregion

    #region Month Value
    /// <summary>
    /// This Function is fr Month Values
    /// </summary>
    /// <param name="monthName"></param>
    /// <returns></returns>
    public int MonthValue(string monthName)
    {
        if (monthName == "January")
            return 1;
        else if (monthName == "February")
            return 2;
        else if (monthName == "March")
            return 3;
        else if (monthName == "April")
            return 4;
        else if (monthName == "May")
            return 5;
        else if (monthName == "June")
            return 6;
        else if (monthName == "July")
            return 7;
        else if (monthName == "August")
            return 8;
        else if (monthName == "September")
            return 9;
        else if (monthName == "October")
            return 10;
        else if (monthName == "November")
            return 11;
        else if (monthName == "December")
            return 12;
        else
            return 0;
    }
    #endregion
    #region LoadStrings
    /// <summary>
    /// Load Language Based Strings
    /// </summary>
    /// <param name="ci"></param>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ManualTimeEntrySanction", ci);
        // Each button caption is prefixed with two non-breaking spaces.
        btnPending.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Pending", ci);
        btnApproved.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Approved", ci);
        btnForwarded.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Forwarded", ci);
        btnReject.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reject", ci);
        lblRemarks.Text = rm.GetString("email_Remarks", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        gdManualEntrySanctionView.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        gdManualEntrySanctionView.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);
        gdManualEntrySanctionView.Columns[4].HeaderText = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdManualEntrySanctionView.Columns[5].HeaderText = rm.GetString("ManualTimeEntrySanction_InEntry", ci);
        gdManualEntrySanctionView.Columns[6].HeaderText = rm.GetString("ManualTimeEntrySanction_OutEntry", ci);
        gdManualEntrySanctionView.Columns[7].HeaderText = rm.GetString("email_Reason", ci);
        gdManualEntrySanctionView.Columns[8].HeaderText = rm.GetString("email_Status", ci);              
        
    }
    #endregion

    #region UserRights
    /// <summary>
    ///Checking User Rights
    /// </summary>
    private void UserRights()
    {
        // Looks up the view privilege for page 98 and the user's group; with no rights row, the
        // user is redirected to the transactions landing page.
        ds_Checkuser = objCheckUser.checkRights(98, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion

    #region Updated Manual Time Entry

    /// <summary>
    /// The Status parameter hides the field of the same name, so the status sent is the one the
    /// button chose, not the query-string filter. The rows come from the session table, and only
    /// rows whose SelectedRecords is 1 are sent.
    /// </summary>
    protected void UpdatedManualTimeEntryStatus(string Status)
    {
        string strPreviousManualIds = string.Empty;
        string strremarks = string.Empty;
        DataTable dt = new DataTable();
        dt = (DataTable)Session["DataManualEntrySanction"];
        strremarks = txtRemarks.Text.Trim();
        intCount = dt.Rows.Count;

        if (dt.Rows.Count > 0)
        {
            DataTable dtTemp = new DataTable();
            // Filtering the DefaultView and calling ToTable makes a separate table, so dropping
            // columns from it does not change the session table.
            dt.DefaultView.RowFilter = "SelectedRecords=1";
            dtTemp = dt.DefaultView.ToTable();
            if (dtTemp.Rows.Count > 0)
            {
                CheckGrid = true;
                // Drops the display and selection columns so that the XML sent to the update
                // carries only the remaining columns.
                dtTemp.Columns.Remove("name");
                dtTemp.Columns.Remove("Employee_Code_Id");
                dtTemp.Columns.Remove("Employee_FirstName");
                dtTemp.Columns.Remove("ManualTimeEntry_Date");

                dtTemp.Columns.Remove("InDateTime");
                dtTemp.Columns.Remove("OutDateTime");
                dtTemp.Columns.Remove("ManualTimeEntry_Status");
                dtTemp.Columns.Remove("ManualTimeEntry_Reason");
                
                dtTemp.Columns.Remove("SelectedRecords");
                StringWriter str = new StringWriter();
                dtTemp.WriteXml(str);

                DataSet dsInsertDatasets = new DataSet();
                // The result's first row has an UpdateCount and a ProcessedDataCount. UpdateCount
                // > 0 means some rows changed: the session table is cleared and the browser
                // returns to the sanction list after a success alert. A ProcessedDataCount > 0
                // also adds the already-processed alert.
                dsInsertDatasets = objManualEntryEventData.UpdateManualTimeEntrySanction_Group(Status, strremarks, Convert.ToInt32(Session["EmpAutoId"]), str.ToString());

                if (dsInsertDatasets.Tables[0].Rows.Count > 0)
                {
                    statusProcess = true;

                    if (Convert.ToInt16(dsInsertDatasets.Tables[0].Rows[0]["UpdateCount"]) > 0)
                    {
                        if (Convert.ToInt16(dsInsertDatasets.Tables[0].Rows[0]["ProcessedDataCount"]) > 0)
                        {
                            Message(rm.GetString("Msg_TheRecordhasbeenalreadyprocessedCannotModifytheStatus", ci));
                            // Clearing the session table makes the next visit bind fresh data
                            // instead of reusing the old selection.
                            Session["DataManualEntrySanction"] = null;
                            string strScript = "<script language=\"javascript\">";
                            strScript = strScript + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Transactions_ManualTimeEntrySanction.aspx');";
                            strScript += "</script>";
                            Page.RegisterStartupScript("alert", strScript);
                        }
                        else
                        {
                            Session["DataManualEntrySanction"] = null;
                            string strScript = "<script language=\"javascript\">";
                            strScript = strScript + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');location.replace('TA_UI_Transactions_ManualTimeEntrySanction.aspx');";
                            strScript += "</script>";
                            Page.RegisterStartupScript("alert", strScript);
                        }
                    }
                    else
                    {
                        // When nothing was updated and some rows were already processed, Message2
                        // alerts and reloads the popup.
                        if (Convert.ToInt16(dsInsertDatasets.Tables[0].Rows[0]["ProcessedDataCount"]) > 0)
                        {
                            Message2(rm.GetString("Msg_TheRecordhasbeenalreadyprocessedCannotModifytheStatus", ci));
                        }
                    }
                 }
            }
        }       
    }

    #endregion

    #region EmptyGridRecords
    /// <summary>
    /// Handler for the grid's empty-data label; it shows the localized "no records" text.
    /// </summary>
    public void GetEmptyText(Object sender, EventArgs e)
    {
        Label lblPickerName = (Label)sender;
        lblPickerName.Text = rm.GetString("Alert_Norecordsfound", ci);
    }
    #endregion

    #region gdManualEntrySanctionView_RowDataBound
    /// <summary>
    /// Runs for each data row and rewrites raw values for display. Dates use the session's
    /// MDateFormat, and times use 24-hour "HH:mm:ss" when ITimeFormat is "%H:%M", otherwise 12-hour
    /// "hh:mm:ss tt". For example, 21:30 shows as "21:30:00" or "09:30:00 PM".
    /// </summary>
    protected void gdManualEntrySanctionView_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            string strTimeFormat = string.Empty;
            string strTime = this.Session["ITimeFormat"].ToString();
            if (strTime == "%H:%M")
            {
                strTimeFormat = "HH:mm:ss";
            }
            else
            {
                strTimeFormat = "hh:mm:ss tt";
            }


            Label lblManualEntryDate = (Label)e.Row.Cells[1].FindControl("lblManualTimeEntryDate");
            lblManualEntryDate.Text = Convert.ToDateTime(lblManualEntryDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());

            Label lblInEntry = (Label)e.Row.Cells[1].FindControl("lblInEntry");
            if (lblInEntry.Text != string.Empty && lblInEntry.Text != null)
            {
                // Splits on single spaces and uses part 0 as the date and parts 2 and 3 as the
                // time and AM/PM, skipping part 1. For "1/15/2024  9:30:00 AM", with two spaces,
                // the parts are "1/15/2024", "", "9:30:00" and "AM". The text needs at least four
                // parts.
                string[] strDatetime = lblInEntry.Text.Split(" ".ToCharArray());
                string strtime1 = strDatetime[2].ToString() + " " + strDatetime[3].ToString();
                lblInEntry.Text = Convert.ToDateTime(strDatetime[0]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strtime1).ToString(strTimeFormat);                
            }


            Label lblOutEntry = (Label)e.Row.Cells[1].FindControl("lblOutEntry");
            if (lblOutEntry.Text != string.Empty && lblOutEntry.Text != null)
            {
                string[] strDatetime = lblOutEntry.Text.Split(" ".ToCharArray());
                string strtime1 = strDatetime[2].ToString() + " " + strDatetime[3].ToString();
                lblOutEntry.Text = Convert.ToDateTime(strDatetime[0]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(strtime1).ToString(strTimeFormat);
            }


            Label lblManualEntryStatus = (Label)e.Row.Cells[1].FindControl("lblManualTimeEntryStatus");
            // Stored status values are shown through the same localized strings as the matching
            // buttons; "Rejected" uses the Reject button text.
            if (lblManualEntryStatus.Text == "Approved")
            {
                lblManualEntryStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblManualEntryStatus.Text == "Forwarded")
            {
                lblManualEntryStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblManualEntryStatus.Text == "Pending")
            {
                lblManualEntryStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblManualEntryStatus.Text == "Rejected")
            {
                lblManualEntryStatus.Text = rm.GetString("btn_Reject", ci);
            }

            Label lblManualEntryReason = (Label)e.Row.Cells[1].FindControl("lblManualTimeEntryReason");
            // Only the exact reason "Discrepancy Entry", after trimming, is localized; other
            // reasons are shown unchanged.
            if (lblManualEntryReason.Text.Trim() == "Discrepancy Entry")
            {
                lblManualEntryReason.Text = rm.GetString("Discrepancy_Entry", ci);
            }
        }

    }
    #endregion
    #region gdManualEntrySanction_PageIndexChanging
    /// <summary>
    /// Rebinds from the session table rather than querying again, so the SelectedRecords choices
    /// made on other pages are kept when changing pages.
    /// </summary>
    protected void gdManualEntrySanctionView_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        gdManualEntrySanctionView.PageIndex = e.NewPageIndex;
        DataTable dt = new DataTable();
        dt = (DataTable)Session["DataManualEntrySanction"];
        gdManualEntrySanctionView.DataSource = dt;
        gdManualEntrySanctionView.DataBind();
        CheckBox chkGrdManualEntryAll = new CheckBox();
        chkGrdManualEntryAll = (CheckBox)gdManualEntrySanctionView.HeaderRow.Cells[0].FindControl("checkall");
        // The header box is restored after DataBind, because binding recreates the header row.
        chkGrdManualEntryAll.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);

    }
    #endregion

    #region CheckAll Checked Changed
    /// <summary>
    /// Handler for a row checkbox. It finds the entry id label in the same row and marks that row's
    /// SelectedRecords as "1" or "0" in the session table. The header box is checked only when no
    /// row remains at "0": with three rows and two checked, the count is 1 and the header is
    /// cleared, and checking the third makes the count 0 and sets it.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        Label lblManualtimeEntryId = new Label();
        lblManualtimeEntryId.Text = ((Label)((CheckBox)sender).FindControl("lblManualTimeEntryId")).Text.ToString();
        DataTable dt = new DataTable();
        dt = (DataTable)Session["DataManualEntrySanction"];

        // The id is joined into the Select expression, so it must be numeric text that matches
        // ManualTimeEntry_Id.
        DataRow[] drDoc = dt.Select("ManualTimeEntry_Id = " + lblManualtimeEntryId.Text);
        if (drDoc.Length > 0)
        {
            if (((CheckBox)sender).Checked == true)
            {
                drDoc[0]["SelectedRecords"] = "1";
            }
            else
            {
                drDoc[0]["SelectedRecords"] = "0";
            }
        }
        dt.DefaultView.RowFilter = "SelectedRecords=0";
        int checkCount = dt.DefaultView.ToTable().Rows.Count;
        // The filter is cleared so that later users of the same view see all rows.
        dt.DefaultView.RowFilter = string.Empty;
        CheckBox chkall = new CheckBox();
        chkall = (CheckBox)gdManualEntrySanctionView.HeaderRow.Cells[0].FindControl("checkall");
        if (checkCount == 0)
        {
            chkall.Checked = true;
        }
        else
        {
            chkall.Checked = false;
        }

        // Both the header state and the changed table are saved back so that paging and the status
        // buttons see the new selection.
        Session["SelectAllStatus"] = chkall.Checked;
        Session["DataManualEntrySanction"] = dt;

       
    }
    #endregion

    #region HeaderCheckBox_CheckedChanged
    /// <summary>
    /// To select or Unselect All records in the grid.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        // Sets SelectedRecords on every row, on all grid pages and not just the visible one, to
        // match the header checkbox, then rebinds and saves the state.
        try
        {
            DataTable dt = new DataTable();
            dt = (DataTable)Session["DataManualEntrySanction"];
            foreach (DataRow drow in dt.Rows)
            {
                if (((CheckBox)sender).Checked == true)
                {
                    drow["SelectedRecords"] = "1";
                }
                else
                {
                    drow["SelectedRecords"] = "0";
                }
            }

            DataTable dtTemp = new DataTable();
            // A copy is put into the new DataSet because a DataTable can belong to only one
            // DataSet at a time; the original table stays in the session.
            dtTemp = dt.Copy();
            DataSet ds = new DataSet();
            ds.Tables.Add(dtTemp);
            gdManualEntrySanctionView.DataSource = ds.Tables[0];
            gdManualEntrySanctionView.DataBind();
            Session["DataManualEntrySanction"] = dt;
            CheckBox chkall = new CheckBox();
            // The rebinding creates a new header row, so its checkbox is set again from the
            // sender's state.
            chkall = (CheckBox)gdManualEntrySanctionView.HeaderRow.Cells[0].FindControl("checkall");
            if (((CheckBox)sender).Checked == true)
            {
                chkall.Checked = true;
            }
            else
            {
                chkall.Checked = false;
            }

            Session["SelectAllStatus"] = chkall.Checked;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region Back
    /// <summary>
    /// To back
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnBack_Click(object sender, EventArgs e)
    {
        // Clears the stored table before going back, so a later visit binds fresh data.
        Session["DataManualEntrySanction"] = null;
        Response.Redirect("TA_UI_Transactions_ManualTimeEntrySanction.aspx");
    }
    #endregion

    #region Button_Click Event

    /// <summary>
    /// To Update Manual Entry Status to Pending
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Pending_Click(object sender, EventArgs e)
    {
        // CheckGrid is read after the update. It is false when the session table is empty or no
        // row has SelectedRecords 1, and then the user is asked to select a record.
        UpdatedManualTimeEntryStatus("Pending");
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
    }

    /// <summary>
    /// To Update Manual Entry Status to Approve
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Approved_Click(object sender, EventArgs e)
    {
        UpdatedManualTimeEntryStatus("Approved");
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
    }

    /// <summary>
    /// To Update Manual Entry Status to Forwarded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Forwarded_Click(object sender, EventArgs e)
    {
        UpdatedManualTimeEntryStatus("Forwarded");
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
    }

    /// <summary>
    /// To Update Manual Entry Status to Reject
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Reject_Click(object sender, EventArgs e)
    {
        UpdatedManualTimeEntryStatus("Rejected");
        if (CheckGrid == false)
        {
            Message(rm.GetString("Alert_SelectAnyRecord", ci));
        }
    }

    /// <summary>
    /// To Close Page
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btn_Back_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_ManualTimeEntrySanction.aspx");
    }

    /// <summary>
    /// To Display JavaScript Messages
    /// </summary>
    /// <param name="messageContent"></param>
    private void Message(string messageContent)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript = strScript + "alert('" + messageContent + "');";
        strScript += " </script>";
        RegisterStartupScript("setScript", strScript);
    }

    private void Message2(string messageContent)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript = strScript + "alert('" + messageContent + "');";
        // Reassigns the saved URL after the alert, so the browser reloads the popup.
        strScript += "var url = window.location.href;";
        strScript += "window.location.href='';";
        strScript += "window.location.href=url;";
        strScript += " </script>";
        RegisterStartupScript("setScript", strScript);
    }

    #endregion

}
