/*
 * Runs a pop-up page where an approver reviews overtime or comp-off records, edits the approved
 * hours and sets records to Pending, Forwarded, Approved or Rejected. Page_Load closes the modal
 * unless the license, language, company and approval settings allow the page to open.
 * OTEmployeeDetails then queries the records into Session["OTEmployee"], and every later handler
 * reads and changes that same dataset. The grid events keep its SelectedRecords flags, sort and
 * edit state, and RowUpdating writes edited hours straight to the processed-data table. The status
 * buttons send the selected rows as XML to OTEventData and, for comp-off records, mail the people
 * involved.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;
using System.Data;
using System.Data.SqlClient;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public partial class Transactions_PopUp_EmployeeOTSanction : Base.BasePage
{
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    ShiftAllocationEvendata obj = new ShiftAllocationEvendata();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    LeaveApplicationEventData objEmployeeEventData = new LeaveApplicationEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    OTEventData objOT = new OTEventData();
    DataTable dtLeaveOTDetails = new DataTable();
    DataTable dtLeaveApplicationOTHrs = new DataTable();
    DataSet dsEmployeeDetails = new DataSet();
    Email_Triggering ObjEmailTrigger = new Email_Triggering();
    bool blnCheckEmail = true;
    DataSet ds = new DataSet();
    bool CheckGrid = false;
    DataSet dsOtEmployee = new DataSet();

    /// <summary>
    /// Resource manager and culture set in Page_Load on every request; LoadStrings, RowDataBound
    /// and every alert read localized text through them.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    string strEmpFirstName;
    string strEmpLastName;
    string strEmailIdSanctioningAuthority;
    string strEmailIdReportingTo;
    string strEmployeeCodeId;
    string strEmployeeName;
    string strlevelName;
    string strEmailID;
    /// <summary>
    /// The fields below are set during one request only, because the page object is rebuilt on each
    /// postback.
    /// </summary>
    int intCount;
    DataView dv;
    int loginEmployeeId;
    /// <summary>
    /// Controls whether OTEmployeeDetails restores the header "checkall" box. It is false until the
    /// end of Page_Load and is also set false when the query returns no rows.
    /// </summary>
    bool checkRecordExists;
    /// <summary>
    /// Status filter taken from the "Status" query string; Page_Load uses it to hide the button
    /// that would set records to the status already shown.
    /// </summary>
    string OTStatus;
    /// <summary>
    /// Original (…Hrs) and edited (…Up…) OT minutes parsed in RowUpdating. An edited value must
    /// never exceed its original.
    /// </summary>
    int intOTHrs;
    int intWOFOTHrs;
    int intHDOTFrs;
    int intUpOTHrs;
    int intUpWOFOTHrs;
    int intUpHDOTFrs;
    int iEmployeeID;

    protected override void Page_Load(Object sender, EventArgs e)
    {
        // The base page runs first, so session-dependent setup in the base class is done before
        // the checks below.
        base.Page_Load(sender, e);
        int intRetValue = 0;
        // A return value of 0 from the license check means this page may not open, so only a
        // script that hides the parent window's modal is sent.
        intRetValue = objCommon.CheckPageExistsInLicense(97);
        if (intRetValue == 0)
        {
            string strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "parent.$('#myModal').modal('hide');</script>";
            Page.RegisterStartupScript("AlertManualApproval", strScript);
        }
        else
        {
            #region Initialization

            // Without an active language the resources cannot load. The top window is reloaded
            // with "?fl=1", the modal is closed, and the request ends before any control is
            // touched.
            if (Session["Session_ActiveLanguage"] == null)
            {
                string sText = "<script language=\"javascript\">";
                sText = sText + "window.top.location.href = window.top.location.href + '?fl=1';";
                sText += "parent.$('#myModal').modal('hide');";
                sText += "</script>";

                Response.Write(sText);
                return;
            }
            else
            {

                // Session["EmpAutoID"] must hold an integer here, or int.Parse throws.
                loginEmployeeId = int.Parse(Session["EmpAutoID"].ToString());
                string cultureText = "";
                cultureText = Convert.ToString(Session["Session_ActiveLanguage"]);
                // The session language text is the base name of the resource set in
                // App_GlobalResources, for example "Resources.Resource_AR" as tested in loadcss.
                rm = new ResourceManager(cultureText, Assembly.Load("App_GlobalResources"));
                ci = System.Threading.Thread.CurrentThread.CurrentCulture;
                // The form's CSS direction comes from the "Direction" resource, so right-to-left
                // languages flip the layout.
                aspnetForm.Attributes.CssStyle.Add("Direction", rm.GetString("Direction", ci));
                LoadStrings(ci);
                loadcss();
                string strScript = "";
                strScript += "<script language='javascript'>";
                // Passes nine localized confirmation texts to the client function
                // SetAlertMessages_DeleteRestore in a fixed order. The forwarded and approved
                // texts appear twice, and the client side reads them by position.
                strScript += "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" +
                    rm.GetString("Alert_SelectItemsToDelete") + "','" +
                    rm.GetString("Alert_ConfirmDeletePermanent") + "','" +
                    rm.GetString("Alert_Areyousuretorestore") + "','" +
                    rm.GetString("Alert_SelectItemsToRestore") + "','" +
                    rm.GetString("Alert_SelectItemToForwarded") + "','" +
                    rm.GetString("Alert_SelectItemToApproved") + "','" +
                    rm.GetString("Alert_SelectItemToForwarded") + "','" +
                    rm.GetString("Alert_SelectItemToApproved") + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("SetAlertMessages", strScript);
            }

            #endregion

            // The approval checks and the first data load run only on the first request. Postbacks
            // rely on the dataset already in Session["OTEmployee"].
            if (!IsPostBack)
            {
                string sText = string.Empty;
                string strText = string.Empty;
                int intParentCompanyID;
                string ApprovalLevel = "";
                string ApprovalExtraInfo = "<script language='javascript'>";
                bool ApprovalFlag = true;
                ApprovalLevel = "OTApproval";

                // A missing or zero parentLevelId means no company is selected, so the user is
                // alerted and the modal closes.
                if (Session["parentLevelId"] == null)
                {
                    ApprovalFlag = false;
                }
                else
                {
                    if (Convert.ToInt32(Session["parentLevelId"]) == 0)
                    {
                        ApprovalFlag = false;
                    }
                }

                if (ApprovalFlag == false)
                {
                    sText = rm.GetString("Alert_SelectCompany", ci);

                    Div1.Visible = false;
                    ApprovalExtraInfo = ApprovalExtraInfo + "alert('" + sText + "');parent.$('#myModal').modal('hide');";
                    ApprovalExtraInfo += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", ApprovalExtraInfo);
                    return;
                }

                // Approval settings are stored per parent company, so the selected level is first
                // mapped to its top-level company id.
                intParentCompanyID = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));

                sText = GetApprovalStatus(intParentCompanyID, ApprovalLevel);

                // Only "ApprovalNotRequired" and "NotDefined" stop the page. "ApprovalRequired"
                // and an empty result both go on to load the records.
                if (sText == "ApprovalNotRequired")
                {
                    sText = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                    Div1.Visible = false;
                    ApprovalExtraInfo = ApprovalExtraInfo + "alert('" + sText + "');parent.$('#myModal').modal('hide');";
                    ApprovalExtraInfo += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", ApprovalExtraInfo);
                    return;
                }
                else if (sText == "ApprovalRequired")
                {

                }
                else if (sText == "NotDefined")
                {
                    sText = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                    Div1.Visible = false;
                    ApprovalExtraInfo = ApprovalExtraInfo + "alert('" + sText + "');parent.$('#myModal').modal('hide');";
                    ApprovalExtraInfo += "</script>";
                    Page.RegisterStartupScript("AlertManualApproval", ApprovalExtraInfo);
                    return;
                }

                OTEmployeeDetails();

                #region Enable and disable buttons

                // Hides the button for the status already being shown; Approved also hides
                // Forwarded, since approved records are not forwarded again.
                if (OTStatus == "Pending")
                {
                    btn_Pending.Visible = false;
                }
                else if (OTStatus == "Approved")
                {
                    btn_Approved.Visible = false;
                    btn_Forwarded.Visible = false;
                }
                else if (OTStatus == "Forwarded")
                {
                    btn_Forwarded.Visible = false;
                }
                else if (OTStatus == "Rejected")
                {
                    btn_Reject.Visible = false;
                }

                #endregion

                // Clears the comma-separated id list that CheckEmployeeId_CheckBox reads and
                // shortens.
                Session["EmployeeIds"] = "";
            }
            // Set after OTEmployeeDetails on every request. On the first load that call still sees
            // the default false, while handlers that call it later in a postback see true.
            checkRecordExists = true;
        }
    }

    /// <summary>
    /// Returns the LevelID from the first row of the parent-level dataset for the given level. It
    /// returns 0 when the dataset is null or empty, and throws if it has no tables.
    /// </summary>
    public int getParentCompany(int iEmployeeLevelID)
    {
        org_levelsEventData objLevels = new org_levelsEventData();

        // Both calls go to the same objLevels instance: the first is given the level id, and the
        // second returns the dataset read here.
        objLevels.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet dsLevelID = new DataSet();
        dsLevelID = objLevels.GetOrgParentLevels();
        int ret = 0;
        if (dsLevelID != null)
        {
            if (dsLevelID.Tables[0].Rows.Count > 0)
            {
                ret = Convert.ToInt32(dsLevelID.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }
        return ret;
    }

    /// <summary>
    /// Maps a company's approval setting for one module column to "ApprovalRequired",
    /// "ApprovalNotRequired" or "NotDefined". For example, with strModule "OTApproval", a false
    /// value in that column of the first settings row gives "ApprovalNotRequired".
    /// </summary>
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int intRetValue = 0;
        intRetValue = objCommon.CheckPageExistsInLicense(228);
        string ret = string.Empty;
        // The settings are read only when this license check returns 1. Any other value treats
        // approval as required without reading the settings.
        if (intRetValue == 1)
        {
            DataSet ds = new DataSet();
            ShiftEvenData obj = new ShiftEvenData();
            ds = obj.SelectApprovalSettings(intCompanyId);
            // A null dataset or one with no tables leaves ret as an empty string, which Page_Load
            // does not treat as a stop.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        // strModule must name a column of the settings table, and its value must
                        // convert to Boolean; a DBNull value throws.
                        if (Convert.ToBoolean(ds.Tables[0].Rows[0][strModule]) == false)
                        {
                            ret = "ApprovalNotRequired";
                        }
                        else
                        {
                            ret = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        ret = "NotDefined";
                    }
                }
            }
        }
        else
        {
            ret = "ApprovalRequired";
        }
        return ret;
    }

    /// <summary>
    /// Loads the records shown in the grid from query-string filters and session values. It stores
    /// them in Session["OTEmployee"] and binds the grid.
    /// </summary>
    protected void OTEmployeeDetails()
    {
        DataSet dsOT = new DataSet();
        string strFromDate = string.Empty; ;
        string strToDate = string.Empty;
        // These keys must be present in the query string, since ToString() on a missing value
        // throws. SwipeCard uses Convert.ToString so that it may be absent.
        string strEmpId = Request.QueryString["EmpId"].ToString();
        string strEmpName = Request.QueryString["EmpName"].ToString();
        int intEmpCategory = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
        int intEmpType = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
        string strDateFormat = Session["MDateFormat"].ToString();
        string strfrmdate = Request.QueryString["FromDate"].ToString();
        string strtodate = Request.QueryString["ToDate"].ToString();
        // The active year's date range is the default period. If that query returns no rows,
        // nothing below runs and the grid is not bound.
        dsOT = objYearSettingsEventData.GetActiveYearSettings();
        string sanctionType = Request.QueryString["SanctionType"].ToString();

        string strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);


        if (dsOT.Tables[0].Rows.Count > 0)
        {
            strFromDate = dsOT.Tables[0].Rows[0]["FromDate"].ToString();
            strToDate = dsOT.Tables[0].Rows[0]["ToDate"].ToString();

            // An empty FromDate or ToDate falls back to the year's range. A supplied date is
            // converted from the session's display format through DateConvertion.
            if (strfrmdate == string.Empty)
            {
                strfrmdate = strFromDate;
            }
            else
            {
                strfrmdate = objCommon.DateConvertion(strDateFormat, strfrmdate);
            }

            if (strtodate == string.Empty)
            {
                strtodate = strToDate;
            }
            else
            {
                strtodate = objCommon.DateConvertion(strDateFormat, strtodate);
            }

            // The level ids the user may see, built from the selected level and the user's level
            // rights, limit which employees the query returns.
            string selectedNodes = rptcommon.getNodes(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));

            OTStatus = Request.QueryString["Status"].ToString();

            dsOtEmployee = objOT.SelectOverTimeEmployee(Convert.ToInt32(Session["EmpAutoID"]), strfrmdate,
                strtodate, strEmpId, strEmpName,
                selectedNodes, intEmpCategory, intEmpType, Convert.ToString(Session["UserGroupName"]),
                Session["GradeLevel"].ToString(), OTStatus, strSwipeCard,
                Convert.ToInt32(Session["parentLevelId"]), sanctionType);

            // This dataset is the shared state of the page. Selection flags, sorting, paging,
            // editing and status updates all work on it in later postbacks.
            Session["OTEmployee"] = dsOtEmployee;

            Session["TotalEmployees"] = dsOtEmployee.Tables[0].Rows.Count;

            int GridCount = 0;

            if (dsOtEmployee.Tables.Count > 0)
            {
                if (dsOtEmployee.Tables[0].Rows.Count > 0)
                {
                    // The comp-off flag is taken from the first row only, so all rows are treated
                    // as one kind of record.
                    Session["isRequestCompOff"] = Convert.ToString(dsOtEmployee.Tables[0].Rows[0]["isRequestCompOff"]);
                    if (Convert.ToInt32(Session["isRequestCompOff"]) == 1)
                    {
                        // In comp-off mode the approved-hours columns 7 to 11 and column 14 are
                        // hidden, along with the label about modified hours.
                        grv_EmployeeOTSanction.Columns[7].Visible = false;
                        grv_EmployeeOTSanction.Columns[8].Visible = false;
                        grv_EmployeeOTSanction.Columns[9].Visible = false;
                        grv_EmployeeOTSanction.Columns[10].Visible = false;
                        grv_EmployeeOTSanction.Columns[11].Visible = false;
                        grv_EmployeeOTSanction.Columns[14].Visible = false;
                        lblle1.Visible = false;
                    }
                    grv_EmployeeOTSanction.DataSource = dsOtEmployee;
                    grv_EmployeeOTSanction.DataBind();
                }
                else
                {
                    // An empty result still binds, so the grid's empty-data text shows, and all
                    // status buttons are hidden.
                    grv_EmployeeOTSanction.DataSource = dsOtEmployee;
                    grv_EmployeeOTSanction.DataBind();
                    btn_Approved.Visible = false;
                    btn_Forwarded.Visible = false;
                    btn_Pending.Visible = false;
                    btn_Reject.Visible = false;
                    checkRecordExists = false;
                }
            }
            else
            {
                checkRecordExists = false;
            }

            if (checkRecordExists == true)
            {
                CheckBox ItemCheck = new CheckBox();
                // The header checkbox is rebuilt by DataBind, so its checked state is restored
                // from Session["SelectAllStatus"].
                ItemCheck = (CheckBox)grv_EmployeeOTSanction.HeaderRow.Cells[0].FindControl("checkall");
                ItemCheck.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
            }
        }      
    }

    /// <summary>
    /// Rebinds the grid from the session dataset. When a sort column is stored in ViewState, a new
    /// DataView is sorted by it, for example "date Asc".
    /// </summary>
    public void OTEmployeeSorting_bind()
    {
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        if (ViewState["sort"] != null)
        {
            dv = new DataView(ds.Tables[0]);
            dv.Sort = ViewState["sort"].ToString() + " " + ViewState["sort_direction"].ToString();
        }
        else
        {
            dv = ds.Tables[0].DefaultView;
        }
        grv_EmployeeOTSanction.DataSource = dv;
        grv_EmployeeOTSanction.DataBind();
    }

    /// <summary>
    /// Sets the button captions, the grid headers and the page title in the active language.
    /// Columns are addressed by index, so these positions must match the grid markup.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        // Button
        btn_Pending.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Pending", ci);
        btn_Approved.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Approved", ci);
        btn_Forwarded.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Forwarded", ci);
        btn_Reject.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Reject", ci);
        grv_EmployeeOTSanction.Columns[2].HeaderText = rm.GetString("Reports_Date", ci);
        grv_EmployeeOTSanction.Columns[3].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_EmployeeOTSanction.Columns[4].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_EmployeeOTSanction.Columns[5].HeaderText = rm.GetString("LevelDetails_LevelName", ci);
        grv_EmployeeOTSanction.Columns[6].HeaderText = rm.GetString("OTSanction_HoursOt", ci);
        grv_EmployeeOTSanction.Columns[7].HeaderText = rm.GetString("Approved_OTSanction", ci);
        grv_EmployeeOTSanction.Columns[8].HeaderText = rm.GetString("OTSanction_WeeklyoffOt", ci);
        grv_EmployeeOTSanction.Columns[9].HeaderText = rm.GetString("Approved_WeeklyOffOT", ci);
        grv_EmployeeOTSanction.Columns[10].HeaderText = rm.GetString("OTSanction_HolidayOt", ci);
        grv_EmployeeOTSanction.Columns[11].HeaderText = rm.GetString("Approved_HolidayOT", ci);
        grv_EmployeeOTSanction.Columns[12].HeaderText = rm.GetString("email_Status", ci);

        lblle1.Text = rm.GetString("OT_Hours_Got_Modified", ci);
        
        // The title depends on whether the SanctionType query value contains "OverTime". Any other
        // value, or a missing one, gives the comp-off title.
        if (Convert.ToString(Request.QueryString["SanctionType"]).Contains("OverTime"))
            lblheader.Text = rm.GetString("lblOVerTimeApproval", ci);
        else
            lblheader.Text = rm.GetString("lblCompOffApproval", ci);

        // The comp-off headers replace the OT headers only when the localized title equals this
        // exact English text.
        if (lblheader.Text == "Comp Off Approval")
        {
            grv_EmployeeOTSanction.Columns[6].HeaderText = rm.GetString("lbl_ExtraWorkedHrs", ci);
            grv_EmployeeOTSanction.Columns[7].HeaderText = rm.GetString("lbl_ApprovedExtraWorkingHrs", ci);
            grv_EmployeeOTSanction.Columns[8].HeaderText = rm.GetString("lbl_WeeklyOffWorkedHrs", ci);
            grv_EmployeeOTSanction.Columns[9].HeaderText = rm.GetString("lbl_ApprovedWeeklyOffWorkedHrs", ci);
            grv_EmployeeOTSanction.Columns[10].HeaderText = rm.GetString("lbl_HolidayWorkedHrs", ci);
            grv_EmployeeOTSanction.Columns[11].HeaderText = rm.GetString("lbl_ApprovedWorkedHrs", ci);
        }
    }

    /// <summary>
    /// Sends the status change for the selected rows to the database as XML and then mails the
    /// comp-off employees. The rows must already carry SelectedRecords = 1.
    /// </summary>
    protected void UpdatedEmployeeOTStatus(string Status)
    {
        int intHoursOT = 0;
        int intWOOT = 0;

        string minEmployeeId = string.Empty;

        string strEmployeeId = string.Empty;

        DataSet dsOTdata = new DataSet();
        dsOTdata = (DataSet)Session["OTEmployee"];

        // Display-only columns are dropped from the session table itself, so the XML carries only
        // the key and value columns. If any of these columns is missing, Remove throws.
        dsOTdata.Tables[0].Columns.Remove("Employee_Code_Id");
        dsOTdata.Tables[0].Columns.Remove("date");
        dsOTdata.Tables[0].Columns.Remove("shift_id");
        dsOTdata.Tables[0].Columns.Remove("HrsWork");
        dsOTdata.Tables[0].Columns.Remove("HrsOT");
        dsOTdata.Tables[0].Columns.Remove("OffOT");
        dsOTdata.Tables[0].Columns.Remove("HolOT");
        dsOTdata.Tables[0].Columns.Remove("Employee_FirstName");
        dsOTdata.Tables[0].Columns.Remove("Level Name");
        dsOTdata.Tables[0].Columns.Remove("OTMins");

        // Each status picks its rows. Forwarded takes selected Pending rows, Approved takes
        // selected Pending or Forwarded rows, and Rejected takes any selected row not yet
        // Approved. Pending sets no filter here, so the view keeps the RowFilter it already has.
        if (Status == "Forwarded")
        {
            dsOTdata.Tables[0].DefaultView.RowFilter = "OverTimeStatus='Pending' and OverTimeStatus<>'Rejected' and SelectedRecords=1";
        }

        if (Status == "Approved")
        {
            dsOTdata.Tables[0].DefaultView.RowFilter = "(OverTimeStatus='Forwarded' or OverTimeStatus='Pending') and OverTimeStatus<>'Rejected' and SelectedRecords=1";
        }

        if (Status == "Rejected")
        {
            dsOTdata.Tables[0].DefaultView.RowFilter = "OverTimeStatus<>'Approved'  and SelectedRecords=1";
        }

        dsOTdata.Tables[0].Columns.Remove("OverTimeStatus");
        DataTable dtTemp = new DataTable();

        // ToTable copies only the rows that pass the filter, so later column removals on dtTemp do
        // not change the session table.
        dtTemp = dsOTdata.Tables[0].DefaultView.ToTable();

        dtTemp.Columns.Remove("SelectedRecords");

        dtTemp.Columns.Remove("isRequestCompOff");


        // For overtime records ExtraTime_Id is dropped from the copy. Employee_Id is dropped from
        // the source table after the copy was made, so dtTemp still contains it.
        if (Convert.ToInt32(Session["isRequestCompOff"]) == 0)
        {
            dtTemp.Columns.Remove("ExtraTime_Id");
            dsOTdata.Tables[0].Columns.Remove("Employee_Id");
        }

        StringWriter sw = new StringWriter();
        string sdate = "1/1/2011";
        // Naming the table "Table" gives each row an element named "Table" in the XML written
        // below.
        dtTemp.TableName = "Table";

        dtTemp.WriteXml(sw);

        objOT.UpdateEmployeeOTStatus(strEmployeeId, Status, sdate, sw.ToString(), Convert.ToInt32(Session["isRequestCompOff"]));


        // Comp-off records get one mail per updated row, keyed by its ExtraTime_Id, which only
        // comp-off rows keep.
        if (Convert.ToInt32(Session["isRequestCompOff"]) == 1)
        {
            foreach (DataRow DR in dtTemp.Rows)
            {
                SendMail(Convert.ToInt32(DR["ExtraTime_Id"]), Status);
            }
        }

    }


    /// <summary>
    /// Loads one comp-off record and its employee, then sends the status mail to the employee, the
    /// reporting manager and the approving authority.
    /// </summary>
    public void SendMail(int CompOffID, string status)
    {

        // Any exception is caught and dropped, so a failed lookup or mail for one record does not
        // stop the loop in UpdatedEmployeeOTStatus.
        try
        {
            // ViewDetails must run first, because it fills the ViewState keys that the lookup and
            // the mail read.
            ViewDetails(CompOffID);

            dsEmployeeDetails = this.objEmployeeEventData.GetEmployeeDetails(Convert.ToInt32(ViewState["iEmployeeID"]));
            if (dsEmployeeDetails.Tables.Count > 0)
            {
                if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
                {

                    // These address fields are page fields, so a DBNull value leaves the address
                    // from the previous record handled in the same request.
                    if (dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"] != DBNull.Value)
                    {
                        strEmailIdReportingTo = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                    }
                    if (dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"] != DBNull.Value)
                    {
                        strEmailIdSanctioningAuthority = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                    }

                    strEmpFirstName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                    strEmpLastName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);
                    strEmployeeCodeId = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                    strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                    strlevelName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
                    strEmailID = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EmailId"]);

                    blnCheckEmail = ObjEmailTrigger.SendMailCompOff(strEmailID, strEmailIdReportingTo, strEmailIdSanctioningAuthority, strEmployeeCodeId, strEmployeeName, Convert.ToString(ViewState["strAppDate"]), Convert.ToString(ViewState["strComDate"]), Convert.ToString(ViewState["CompIntime"]), Convert.ToString(ViewState["CompOuttime"]), Convert.ToString(ViewState["CompType"]), Convert.ToString(ViewState["CompWorkedHrs"]), Convert.ToString(ViewState["CompReason"]), status, strlevelName, "Sanction");

                }
            }

        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Copies the first row of the comp-off record into ViewState for SendMail. A record id with no
    /// rows throws when that row is read.
    /// </summary>
    public void ViewDetails(int CompoffID)
    {
        DataSet dsTemp = new DataSet();
        dsTemp = objEmployeeEventData.SelectCompensationDatabyid(CompoffID);
        iEmployeeID = Convert.ToInt32(dsTemp.Tables[0].Rows[0]["E_Employee_Id"]);
        ViewState["iEmployeeID"] = iEmployeeID.ToString();
        ViewState["StatusOfApplication"] = dsTemp.Tables[0].Rows[0]["Comp_Status"].ToString();
        // "Emp_Code_ID" is filled from the Employee_Id column, while the numeric employee key
        // comes from E_Employee_Id.
        ViewState["Emp_Code_ID"] = dsTemp.Tables[0].Rows[0]["Employee_Id"].ToString();
        ViewState["strComDate"] = dsTemp.Tables[0].Rows[0]["FromDate"].ToString();
        ViewState["strAppDate"] = dsTemp.Tables[0].Rows[0]["ApplicationDate"].ToString();
        ViewState["CompType"] = dsTemp.Tables[0].Rows[0]["DayWorked"].ToString();
        ViewState["CompIntime"] = dsTemp.Tables[0].Rows[0]["InTime"].ToString();
        ViewState["CompOuttime"] = dsTemp.Tables[0].Rows[0]["OutTime"].ToString();
        ViewState["CompWorkedHrs"] = dsTemp.Tables[0].Rows[0]["WorkedHours"].ToString();
        ViewState["CompStatus"] = dsTemp.Tables[0].Rows[0]["Comp_Status"].ToString();
        ViewState["CompReason"] = dsTemp.Tables[0].Rows[0]["Reason"].ToString();
    }

    /// <summary>
    /// Handler for the empty-data label, which sets its text to the localized "no records" message.
    /// </summary>
    public void GetEmptyText(object sender, EventArgs e)
    {
        Label lbl = (Label)sender;
        lbl.Text = rm.GetString("Alert_Norecordsfound", ci);
    }

    /// <summary>
    /// Sets SelectedRecords on every row of the session dataset, including rows on other grid
    /// pages, to match the header checkbox.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        grv_EmployeeOTSanction.EnableViewState = true;

        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        foreach (DataRow DR in ds.Tables[0].Rows)
        {

            if (((CheckBox)sender).Checked)
            {
                DR["SelectedRecords"] = "1";
            }
            else
            {
                DR["SelectedRecords"] = "0";
            }

        }
        Session["OTEmployee"] = ds;
        // Rebinding rebuilds the header checkbox, so its state is set again from the sender and
        // saved for later rebinds.
        grv_EmployeeOTSanction.DataSource = ds;
        grv_EmployeeOTSanction.DataBind();
        CheckBox ItemCheck = new CheckBox();
        ItemCheck = (CheckBox)grv_EmployeeOTSanction.HeaderRow.Cells[0].FindControl("checkall");
        if (((CheckBox)sender).Checked)
        {
            ItemCheck.Checked = true;
        }
        else
        {
            ItemCheck.Checked = false;
        }
        Session["SelectAllStatus"] = ItemCheck.Checked;
    }

    /// <summary>
    /// Moves to the requested page by rebinding from the session dataset. Row selections survive
    /// because they live in its SelectedRecords column.
    /// </summary>
    protected void grv_OTSanction_PageIndexChanging(Object sender, GridViewPageEventArgs e)
    {
        grv_EmployeeOTSanction.EnableViewState = true;
        grv_EmployeeOTSanction.PageIndex = e.NewPageIndex;
        grv_EmployeeOTSanction.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOTSanction.DataBind();
        CheckBox ItemCheck = new CheckBox();
        ItemCheck = (CheckBox)grv_EmployeeOTSanction.HeaderRow.Cells[0].FindControl("checkall");
        ItemCheck.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
    }


    /// <summary>
    /// Updates the SelectedRecords flag of the one dataset row whose Process_Rec_ID matches the
    /// hidden label in the clicked row.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        Label lblProc_RecordId = new Label();
        lblProc_RecordId.Text = ((Label)((CheckBox)sender).FindControl("lblProc_RecordId")).Text.ToString();
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        // Process_Rec_ID is compared as a number in the filter expression, so the label must hold
        // a numeric id.
        DataRow[] drr = ds.Tables[0].Select("Process_Rec_ID = " + lblProc_RecordId.Text);
        if (drr.Length > 0)
        {
            if (((CheckBox)sender).Checked)
            {
                drr[0]["SelectedRecords"] = "1";
            }
            else
            {
                drr[0]["SelectedRecords"] = "0";
            }
        }

        // The header box is ticked only when no row is left unselected. For example, with 3 rows
        // and 2 ticked, the count is 1 and the header stays clear. The filter stays on the view
        // until a button handler replaces it.
        ds.Tables[0].DefaultView.RowFilter = "SelectedRecords=0";

        int CheckCount = ds.Tables[0].DefaultView.ToTable().Rows.Count;

        CheckBox ItemCheck = new CheckBox();
        ItemCheck = (CheckBox)grv_EmployeeOTSanction.HeaderRow.Cells[0].FindControl("checkall");
        if (CheckCount == 0)
        {
            ItemCheck.Checked = true;
        }
        else
        {
            ItemCheck.Checked = false;
        }
        Session["SelectAllStatus"] = ItemCheck.Checked;

        Session["OTEmployee"] = ds;

    }

    /// <summary>
    /// For each data row, marks edited hours and shows the localized status and a formatted date.
    /// </summary>
    protected void grv_EmployeeOTSanction_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lblOTStatus = (Label)e.Row.FindControl("lblOTStatus");
            Label lblHoursOT = (Label)e.Row.FindControl("lblHoursOT");
            Label lblWeeklyoffOT = (Label)e.Row.FindControl("lblWeeklyoffOT");
            Label lblHolidayOT = (Label)e.Row.FindControl("lblHolidayOT");

            Label lblHoursOT1 = (Label)e.Row.FindControl("lblHoursOT1");
            Label lblWeeklyoffOT1 = (Label)e.Row.FindControl("lblWeeklyoffOT1");
            Label lblHoliday1 = (Label)e.Row.FindControl("lblHoliday1");


            // An approved value (…1 label) is grey when it equals the worked value and red when it
            // differs. The null checks let rows bind when those labels are absent.
            if (lblHoursOT1 != null)
            {
                if (lblHoursOT.Text == lblHoursOT1.Text)
                {
                    lblHoursOT1.Style.Add("color", "#333");
                }
                else
                {
                    lblHoursOT1.Style.Add("color", "#F00");
                }
            }

            if (lblWeeklyoffOT1 != null)
            {
                if (lblWeeklyoffOT.Text == lblWeeklyoffOT1.Text)
                {
                    lblWeeklyoffOT1.Style.Add("color", "#333");
                }
                else
                {
                    lblWeeklyoffOT1.Style.Add("color", "#F00");
                }
            }

            if (lblHoliday1 != null)
            {
                if (lblHolidayOT.Text == lblHoliday1.Text)
                {
                    lblHoliday1.Style.Add("color", "#333");
                }
                else
                {
                    lblHoliday1.Style.Add("color", "#F00");
                }
            }

            // The status is stored in English and shown through the button captions' resource
            // keys. Text that matches none of the four values is left as it is.
            if (lblOTStatus.Text == "Approved")
            {
                lblOTStatus.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lblOTStatus.Text == "Forwarded")
            {
                lblOTStatus.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lblOTStatus.Text == "Pending")
            {
                lblOTStatus.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lblOTStatus.Text == "Rejected")
            {
                lblOTStatus.Text = rm.GetString("btn_Reject", ci);
            }


            Label lblOTDate = (Label)e.Row.Cells[2].FindControl("lblOTDate");
            // A non-empty date is parsed with the current culture and rewritten in the session's
            // display format.
            if (lblOTDate.Text != "")
            {
                lblOTDate.Text = Convert.ToDateTime(lblOTDate.Text.ToString()).ToString(Session["MDateFormat"].ToString());
            }
        }
    }

    /// <summary>
    /// Each sort click toggles the direction, whichever column was clicked: the first click gives
    /// Asc and the next gives Desc.
    /// </summary>
    public void grv_OTSanctionSorting(Object sender, GridViewSortEventArgs e)
    {
        ViewState["sort"] = e.SortExpression;
        ViewState["sort"] = e.SortExpression;
        if (ViewState["sort_direction"] == null)
        {
            ViewState["sort_direction"] = "Asc";
        }
        else
        {
            if (ViewState["sort_direction"].ToString() == "Asc")
            {
                ViewState["sort_direction"] = "Desc";
            }
            else
            {
                ViewState["sort_direction"] = "Asc";
            }
        }
        OTEmployeeSorting_bind();
    }

    /// <summary>
    /// Approves the selected rows. It stops while a row is being edited, when nothing is selected,
    /// or when any selected row is already Approved or Rejected.
    /// </summary>
    protected void btn_Approved_Click(object sender, EventArgs e)
    {

        string strScript;
        // EditMode is "True" between RowEditing and an update or cancel, and status changes wait
        // until the edited hours are saved.
        if (Convert.ToString(ViewState["EditMode"]) == "True")
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_UpdatetheOThoursandthenproceedwithapprovals", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
            return;
        }
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        // The filter is set on the session dataset's view before counting. UpdatedEmployeeOTStatus
        // replaces it later.
        ds.Tables[0].DefaultView.RowFilter = "SelectedRecords=1";
        int CheckCount = ds.Tables[0].DefaultView.ToTable().Rows.Count;

        if (CheckCount == 0)
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SelectAnyRecord", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
        }
        else
        {
            ds.Tables[0].DefaultView.RowFilter = "(OverTimeStatus='Approved' or OverTimeStatus='Rejected') and SelectedRecords=1";
            int CheckCountTwo = ds.Tables[0].DefaultView.ToTable().Rows.Count;

            if (CheckCountTwo != 0)
            {
                strScript = "<script language=\"javascript\">";
                strScript = strScript + "alert('" + rm.GetString("Aleart_OTApprovedStatus", ci) + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("alert", strScript);
                return;
            }

            UpdatedEmployeeOTStatus("Approved");
            string strScript1;
            strScript1 = "<script language=\"javascript\">";
            strScript1 = strScript1 + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            // After saving, the top window reloads with "?fl=1" and the modal closes, so the list
            // behind it shows the new status.
            strScript1 = strScript1 + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript1 += "parent.$('#myModal').modal('hide');";
            strScript1 += "</script>";
            Page.RegisterStartupScript("alert", strScript1);

        }
    }

    /// <summary>
    /// Sets the selected rows to Pending. Unlike the other buttons, it does not reject rows that
    /// are already Approved or Rejected.
    /// </summary>
    protected void btn_Pending_Click(object sender, EventArgs e)
    {
        string strScript;
        if (Convert.ToString(ViewState["EditMode"]) == "True")
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_UpdatetheOThoursandthenproceedwithapprovals", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
            return;
        }
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        // This filter stays on the view, and UpdatedEmployeeOTStatus sets none for Pending, so
        // only the selected rows are sent.
        ds.Tables[0].DefaultView.RowFilter = "SelectedRecords=1";
        int CheckCount = ds.Tables[0].DefaultView.ToTable().Rows.Count;

        if (CheckCount == 0)
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SelectAnyRecord", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
        }
        else
        {
            UpdatedEmployeeOTStatus("Pending");
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            strScript = strScript + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript += "parent.$('#myModal').modal('hide');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
        }
    }

    /// <summary>
    /// Forwards the selected rows. Already Approved or Rejected rows block the whole action, and
    /// the update then keeps only Pending rows.
    /// </summary>
    protected void btn_Forwarded_Click(object sender, EventArgs e)
    {
        string strScript;
        if (Convert.ToString(ViewState["EditMode"]) == "True")
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_UpdatetheOThoursandthenproceedwithapprovals", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
            return;
        }
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        ds.Tables[0].DefaultView.RowFilter = "SelectedRecords=1";
        int CheckCount = ds.Tables[0].DefaultView.ToTable().Rows.Count;

        if (CheckCount == 0)
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SelectAnyRecord", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
        }
        else
        {
            ds.Tables[0].DefaultView.RowFilter = "(OverTimeStatus='Approved' or OverTimeStatus='Rejected') and SelectedRecords=1";
            int CheckCountTwo = ds.Tables[0].DefaultView.ToTable().Rows.Count;

            if (CheckCountTwo != 0)
            {
                strScript = "<script language=\"javascript\">";
                strScript = strScript + "alert('" + rm.GetString("Aleart_OTApprovedStatus", ci) + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("alert", strScript);
                return;
            }
            UpdatedEmployeeOTStatus("Forwarded");
            string strScript1;
            strScript1 = "<script language=\"javascript\">";
            strScript1 = strScript1 + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            strScript1 = strScript1 + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript1 += "parent.$('#myModal').modal('hide');";
            strScript1 += "</script>";
            Page.RegisterStartupScript("alert", strScript1);
        }

    }

    /// <summary>
    /// Rejects the selected rows, using the same edit, selection and status checks as approval.
    /// </summary>
    protected void btn_Reject_Click(object sender, EventArgs e)
    {
        string strScript;
        if (Convert.ToString(ViewState["EditMode"]) == "True")
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_UpdatetheOThoursandthenproceedwithapprovals", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
            return;
        }
        DataSet ds = new DataSet();
        ds = (DataSet)Session["OTEmployee"];
        ds.Tables[0].DefaultView.RowFilter = "SelectedRecords=1";
        int CheckCount = ds.Tables[0].DefaultView.ToTable().Rows.Count;

        if (CheckCount == 0)
        {
            strScript = "<script language=\"javascript\">";
            strScript = strScript + "alert('" + rm.GetString("Alert_SelectAnyRecord", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("alert", strScript);
        }
        else
        {
            ds.Tables[0].DefaultView.RowFilter = "(OverTimeStatus='Approved' or OverTimeStatus='Rejected') and SelectedRecords=1";
            int CheckCountTwo = ds.Tables[0].DefaultView.ToTable().Rows.Count;

            if (CheckCountTwo != 0)
            {
                strScript = "<script language=\"javascript\">";
                strScript = strScript + "alert('" + rm.GetString("Aleart_OTApprovedStatus", ci) + "');";
                strScript += "</script>";
                Page.RegisterStartupScript("alert", strScript);
                return;
            }
            UpdatedEmployeeOTStatus("Rejected");
            string strScript1;
            strScript1 = "<script language=\"javascript\">";
            strScript1 = strScript1 + "alert('" + rm.GetString("Alert_SavedSuccessfully", ci) + "');";
            strScript1 = strScript1 + "window.top.location.href = window.top.location.href + '?fl=1';";
            strScript1 += "parent.$('#myModal').modal('hide');";
            strScript1 += "</script>";
            Page.RegisterStartupScript("alert", strScript1);
        }
    }

    /// <summary>
    /// Ticks the "deletethis" box of each grid row whose id appears in the comma-separated
    /// Session["EmployeeIds"], and removes that id from the list so it is not matched again.
    /// </summary>
    public void CheckEmployeeId_CheckBox()
    {
        string str = "";

        str = (string)Session["EmployeeIds"];
        int strlength = str.Length;
        char[] c1 = new char[] { ',' };
        string[] str2 = str.Split(c1);

        CheckBox oItem = new CheckBox();
        foreach (GridViewRow gvrow in grv_EmployeeOTSanction.Rows)
        {
            string idValue = ((Label)gvrow.FindControl("lblProc_RecordId")).Text.ToString();
            foreach (string val in str2)
            {
                if (val == idValue)
                {
                    oItem = (CheckBox)gvrow.Cells[0].FindControl("deletethis");
                    oItem.Checked = true;
                    int intLength = idValue.Length;
                    // Traces with "5,12,7": id 12 matches ",12," at index 1 and removing 3
                    // characters gives "5,7". Id 5 matches "5," at index 0 and removing 2 gives
                    // "12,7". Id 7 matches the trailing ",7" and the string is cut to "12".
                    if (strlength >= intLength + 1)
                    {
                        int index = str.IndexOf("," + val + ",");
                        if (index != -1)
                        {
                            str = str.Remove(index, intLength + 1);
                        }
                        else if (str.IndexOf(val + ",") != -1)
                        {
                            if (str.IndexOf(val + ",") == 0)
                            {
                                str = str.Remove(0, intLength + 1);
                            }
                        }
                        else if (str.IndexOf("," + val) != -1)
                        {
                            if (str.IndexOf("," + val) + intLength + 1 == strlength)
                            {
                                str = str.Substring(0, strlength - (intLength + 1));
                            }
                        }
                    }
                    else
                    {
                        // An id no shorter than the whole list is the only entry, so replacing it
                        // leaves an empty list.
                        str = str.Replace(idValue, "");
                    }
                    strlength = str.Length;
                    Session["EmployeeIds"] = str;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds a comma-separated list of Process_Rec_ID values for dataset rows that are not shown
    /// on the current grid page.
    /// </summary>
    protected string GetEmployeeIdsInOtherPagesOfGrid()
    {
        DataSet dsOTEmployee = new DataSet();
        dsOTEmployee = (DataSet)Session["OTEmployee"];

        string value = string.Empty;

        StringBuilder strEmpIds = new StringBuilder();

        foreach (DataRow r in dsOTEmployee.Tables[0].Rows)
        {
            bool skipRow = false;
            foreach (GridViewRow gvrow in grv_EmployeeOTSanction.Rows)
            {
                value = ((Label)gvrow.FindControl("lblProc_RecordId")).Text.ToString();
                CheckBox oItem = (CheckBox)gvrow.FindControl("deletethis");
                // Reaching a grid row with a disabled checkbox ends the scan and skips the dataset
                // row, just as an id match does.
                if (oItem.Enabled == false)
                {
                    skipRow = true;
                    break;
                }
                if (value == r["Process_Rec_ID"].ToString())
                {
                    skipRow = true;
                    break;
                }
            }
            if (skipRow)
                continue;

            if (strEmpIds.ToString() == "")
            {
                strEmpIds.Append(r["Process_Rec_ID"].ToString());
            }
            else
            {
                strEmpIds.Append("," + r["Process_Rec_ID"].ToString());
            }
        }
        return strEmpIds.ToString();
    }

    /// <summary>
    /// Builds one row per employee with the OT minutes and hours from that employee's leave
    /// application. Call it at most once per page, since the columns are added to the field table
    /// and a second add of the same names throws.
    /// </summary>
    private DataTable checkOTMins(DataSet dsOtMinsEmployee)
    {
        DataColumn EmployeeCodeId = new DataColumn("EmployeeCodeId");
        DataColumn OverTime = new DataColumn("OTHours");
        DataColumn OTLeaveApplication = new DataColumn("OTMinsLeaveApplication");

        dtLeaveOTDetails.Columns.Add(EmployeeCodeId);
        dtLeaveOTDetails.Columns.Add(OTLeaveApplication);
        dtLeaveOTDetails.Columns.Add(OverTime);

        DataRow dtRow;
        string indEmployeeCodeId = string.Empty;
        foreach (DataRow r in dsOtMinsEmployee.Tables[0].Rows)
        {
            // A new row starts only when the employee code changes from the previous row, so the
            // input must be grouped by employee for each to appear once.
            if (r["Employee_Code_Id"].ToString() != indEmployeeCodeId)
            {
                dtLeaveApplicationOTHrs = objOT.SelectOverTimeLeaveApplication(r["Employee_Id"].ToString());
                dtRow = dtLeaveOTDetails.NewRow();
                dtRow["EmployeeCodeId"] = r["Employee_Code_Id"];
                // Employees without a leave application keep DBNull in both OT columns.
                if (dtLeaveApplicationOTHrs.Rows.Count > 0)//OT Mins allocated only if there is a leave application on that Employee
                {
                    dtRow["OTMinsLeaveApplication"] = Convert.ToInt32(dtLeaveApplicationOTHrs.Rows[0]["OTMinsLeaveApplication"]);
                    dtRow["OTHours"] = dtLeaveApplicationOTHrs.Rows[0]["OtMinHrs"];
                }
                dtRow.EndEdit();
                dtLeaveOTDetails.Rows.Add(dtRow);

                indEmployeeCodeId = r["Employee_Code_Id"].ToString();
            }
        }

        return dtLeaveOTDetails;
    }

    /// <summary>
    /// Leaves edit mode without saving and clears the EditMode guard, so the status buttons work
    /// again.
    /// </summary>
    protected void grv_EmployeeOTSanction_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        grv_EmployeeOTSanction.EditIndex = -1;
        grv_EmployeeOTSanction.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOTSanction.DataBind();
        ViewState["EditMode"] = "Fales";
    }



    /// <summary>
    /// Opens a row for editing its approved hours. Approved rows are refused, and the EditMode
    /// guard is set only when editing really starts.
    /// </summary>
    protected void grv_EmployeeOTSanction_RowEditing(object sender, GridViewEditEventArgs e)
    {
        grv_EmployeeOTSanction.EditIndex = e.NewEditIndex;
        grv_EmployeeOTSanction.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOTSanction.DataBind();

        TextBox txtHoursOT = (TextBox)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("txtHoursOT");
        TextBox txtWeeklyoffOT = (TextBox)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("txtWeeklyoffOT");
        TextBox txtHolidayOT = (TextBox)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("txtHolidayOT");

        Label lblHoursOT = (Label)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("lblHoursOT");
        Label lblWeeklyoffOT = (Label)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("lblWeeklyoffOT");
        Label lblHolidayOT = (Label)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("lblHolidayOT");
        Label lblOTStatus = (Label)grv_EmployeeOTSanction.Rows[e.NewEditIndex].FindControl("lblOTStatus");

        if (lblOTStatus.Text != "Approved")
        {
            // A field is locked grey when both the approved and the worked value are "00:00",
            // since there is nothing to reduce.
            if (txtHoursOT.Text == "00:00" && lblHoursOT.Text == "00:00")
            {
                txtHoursOT.Enabled = false;
                txtHoursOT.Style.Add("background-color", "#D3DBE7");
            }
            else
            {
                txtHoursOT.Enabled = true;
                txtHoursOT.Style.Add("background-color", "#FFF");
            }

            if (txtWeeklyoffOT.Text == "00:00" && lblWeeklyoffOT.Text == "00:00")
            {
                txtWeeklyoffOT.Enabled = false;
                txtWeeklyoffOT.Style.Add("background-color", "#D3DBE7");
            }
            else
            {
                txtWeeklyoffOT.Enabled = true;
                txtWeeklyoffOT.Style.Add("background-color", "#FFF");
            }

            if (txtHolidayOT.Text == "00:00" && lblHolidayOT.Text == "00:00")
            {
                txtHolidayOT.Enabled = false;
                txtHolidayOT.Style.Add("background-color", "#D3DBE7");
            }
            else
            {
                txtHolidayOT.Enabled = true;
                txtHolidayOT.Style.Add("background-color", "#FFF");
            }
        }
        else
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("OT_Approved", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);

            // Editing an approved row is cancelled by rebinding with no edit index, and EditMode
            // keeps its previous value.
            grv_EmployeeOTSanction.EditIndex = -1;
            grv_EmployeeOTSanction.DataSource = (DataSet)Session["OTEmployee"];
            grv_EmployeeOTSanction.DataBind();

            return;
        }
        ViewState["EditMode"] = "True";
    }


    /// <summary>
    /// Checks and saves the edited approved hours of one row. It then reloads the records and
    /// leaves edit mode.
    /// </summary>
    protected void grv_EmployeeOTSanction_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        int Process_Rec_ID = Convert.ToInt32(((Label)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("lblProc_RecordId")).Text);

        string txtHoursOT = Convert.ToString(((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Text);
        string txtWeeklyoffOT = Convert.ToString(((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Text);
        string txtHolidayOT = Convert.ToString(((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Text);

        string lblHoursOT = Convert.ToString(((Label)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("lblHoursOT")).Text);
        string lblWeeklyoffOT = Convert.ToString(((Label)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("lblWeeklyoffOT")).Text);
        string lblHolidayOT = Convert.ToString(((Label)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("lblHolidayOT")).Text);


        // All three fields are required, and the first empty one gets the alert and the focus.
        if (txtHoursOT == "")
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_OTHoursMissed", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }
        else if (txtWeeklyoffOT == "")
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_WOOTHoursMissed", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Focus();
            return;
        }
        else if (txtHolidayOT == "")
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_HDOTHoursMissed", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Focus();
            return;
        }

        // Edited values must be "HH:MM" with exactly two digits on each side. For example, "01:30"
        // gives 60 + 30 = 90 minutes, while "1:30" is refused. The minutes part is not
        // range-checked, so "00:75" gives 75, and non-digits make Convert.ToInt32 throw.
        string[] strtime;
        strtime = txtHoursOT.Split(':');

        if (strtime.Length == 2)
        {
            if (strtime[0].Length == 2)
            {
                intUpOTHrs = Convert.ToInt32(strtime[0]) * 60;
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_OTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
                return;
            }
            if (strtime[1].Length == 2)
            {
                intUpOTHrs = intUpOTHrs + Convert.ToInt32(strtime[1]);
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_OTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
                return;
            }
        }
        else
        {

            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_OTHoursIncorrect", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }

        //Old OT
        strtime = lblHoursOT.Split(':');

        if (strtime.Length == 2)
        {
            intOTHrs = Convert.ToInt32(strtime[0]) * 60;
            intOTHrs = intOTHrs + Convert.ToInt32(strtime[1]);
        }

        strtime = txtWeeklyoffOT.Split(':');

        if (strtime.Length == 2)
        {
            if (strtime[0].Length == 2)
            {
                intUpWOFOTHrs = Convert.ToInt32(strtime[0]) * 60;
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_WOOTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Focus();
                return;
            }
            if (strtime[1].Length == 2)
            {
                intUpWOFOTHrs = intUpWOFOTHrs + Convert.ToInt32(strtime[1]);
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_WOOTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Focus();
                return;
            }
        }
        else
        {

            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_WOOTHoursIncorrect", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Focus();
            return;
        }

        //Old WOOT
        strtime = lblWeeklyoffOT.Split(':');

        if (strtime.Length == 2)
        {
            intWOFOTHrs = Convert.ToInt32(strtime[0]) * 60;
            intWOFOTHrs = intWOFOTHrs + Convert.ToInt32(strtime[1]);
        }

        strtime = txtHolidayOT.Split(':');

        if (strtime.Length == 2)
        {
            if (strtime[0].Length == 2)
            {
                intUpHDOTFrs = Convert.ToInt32(strtime[0]) * 60;
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_HDOTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Focus();
                return;
            }
            if (strtime[1].Length == 2)
            {
                intUpHDOTFrs = intUpHDOTFrs + Convert.ToInt32(strtime[1]);
            }
            else
            {

                string sText = "<script language=\"javascript\">";
                sText = sText + "alert('" + rm.GetString("Alert_HDOTHoursIncorrect", ci) + "');";
                sText += "</script>";
                Page.RegisterStartupScript("alert", sText);
                ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Focus();
                return;
            }
        }
        else
        {

            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_HDOTHoursIncorrect", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Focus();
            return;
        }

        //Old HDOT
        strtime = lblHolidayOT.Split(':');

        if (strtime.Length == 2)
        {
            intHDOTFrs = Convert.ToInt32(strtime[0]) * 60;
            intHDOTFrs = intHDOTFrs + Convert.ToInt32(strtime[1]);
        }

        // Approved minutes must not exceed the worked minutes. For example, an original "02:00"
        // (120) with an edit of "02:30" (150) is refused.
        if (intOTHrs < intUpOTHrs)
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_OTHours", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHoursOT")).Focus();
            return;
        }

        if (intWOFOTHrs < intUpWOFOTHrs)
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_WeekOffOTHours", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtWeeklyoffOT")).Focus();
            return;
        }

        if (intHDOTFrs < intUpHDOTFrs)
        {
            string sText = "<script language=\"javascript\">";
            sText = sText + "alert('" + rm.GetString("Alert_HolidayOTHours", ci) + "');";
            sText += "</script>";
            Page.RegisterStartupScript("alert", sText);
            ((TextBox)grv_EmployeeOTSanction.Rows[e.RowIndex].FindControl("txtHolidayOT")).Focus();
            return;
        }

        string strUpNormOT = "";
        // The original values go into the Act… columns and the edited values into the working
        // columns, with each total being the sum of its three parts. For example, 90 + 0 + 30
        // gives OTMins 120.
        strUpNormOT = "Update TA_Tbl_ProcessedData set ActNormOTMins=" + intOTHrs + ",ActOffOTMins=" + intWOFOTHrs +
            ",ActHolOTMins=" + intHDOTFrs + ",ActOTMins=" + (intOTHrs + intWOFOTHrs + intHDOTFrs) + ",ActHrsOT='00:00'" +
            ",ActNormOT='" + lblHoursOT + "',ActOffOT='" + lblWeeklyoffOT + "',ActHolOT='" + lblHolidayOT + "'" +
            ",NormOTMins=" + intUpOTHrs + ",OffOTMins=" + intUpWOFOTHrs + ",HolOTMins=" + intUpHDOTFrs + ",OTMins=" + (intUpOTHrs + intUpWOFOTHrs + intUpHDOTFrs) + ",NormOT='" + txtHoursOT + "',OffOT='" + txtWeeklyoffOT +
            "',HolOT='" + txtHolidayOT + "' where Process_Rec_ID=" + Process_Rec_ID;

        if (strUpNormOT != "")
        {
            obj.UpdateShiftAllocation(strUpNormOT);
        }
        // The records are queried again so the grid and Session["OTEmployee"] show the saved
        // values, and then the row leaves edit mode.
        OTEmployeeDetails();
        grv_EmployeeOTSanction.EditIndex = -1;
        grv_EmployeeOTSanction.DataSource = (DataSet)Session["OTEmployee"];
        grv_EmployeeOTSanction.DataBind();
        ViewState["EditMode"] = "Fales";

    }

    #region Added Methods
    /// <summary>
    /// Sets the page's text direction and picks right-to-left stylesheets when the Arabic resource
    /// set is active, otherwise the left-to-right ones.
    /// </summary>
    private void loadcss()
    {
        string cultureText = "";
        cultureText = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(cultureText, Assembly.Load("App_GlobalResources"));
        // This local culture shadows the field of the same name and is used only within this
        // method.
        CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        htmlOTpop.Attributes.Add("dir", rm.GetString("Direction", ci));
        if (cultureText == "Resources.Resource_AR")
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap-rtl.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome-rtl.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min-rtl.css";
            stylecustom.Href = "../dist/css/custom-rtl.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3-rtl.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3-rtl.css";
        }
        else
        {
            stylebootstrap.Href = "../bootstrap/css/bootstrap.min.css";
            stylefontawesome.Href = "../bootstrap/font-awesome/css/font-awesome.css";
            styleAdminLTE.Href = "../dist/css/AdminLTE.min.css";
            stylecustom.Href = "../dist/css/custom.css";
            styledatepicker3.Href = "../plugins/datepicker/datepicker3.css";
            styledaterangepicker.Href = "../plugins/daterangepicker/daterangepicker-bs3.css";
        }

    }
    #endregion
}
