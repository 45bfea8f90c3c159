/*
 * Shows the list of on-duty entries that wait for approval in a grid and lets the user go back to
 * the page they came from. Each filter (shift, status, dates, employee id, name, category, type,
 * swipe card) comes from the query string when present, is stored in session, and is read back
 * from session when the query string omits it, so postbacks and return visits keep the same
 * filter. On first load the page checks that a company is selected and that approval is switched
 * on for it, and it defaults the date range to the active year. It then turns the status list into
 * a quoted list and hands every filter to the data layer, whose table fills the grid and is stored
 * in session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Reflection;
using System.Resources;
using System.Globalization;
using Transactions;

public partial class Transactions_TA_UI_Transactions_OnDutySanctionView : Base.BasePage
{
    #region Controls
    protected System.Web.UI.WebControls.Label lbl_Header;
    protected System.Web.UI.WebControls.SiteMapPath site;
    protected System.Web.UI.WebControls.HiddenField hdnSelectRow;
    protected System.Web.UI.WebControls.HiddenField hdnGetAllid;
    protected DevExpress.Web.ASPxGridView gdOndutySanctionView;
    protected System.Web.UI.WebControls.LinkButton btnBack;
    #endregion

    #region Loaded
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Holds the month number of the year start first and of the year end after that; MonthValue
    /// returns 0 for an unknown month name.
    /// </summary>
    int vmonthValue;
    string startDate;
    int EmployeeCategory;
    int EmployeeType;
    string endDate;
    string gstrDateFormat;
    /// <summary>
    /// Org level filter from rptcommon.getNodes; becomes "0" for notification and dashboard
    /// requests and null before the query on first load.
    /// </summary>
    string LevelId;
    /// <summary>
    /// Comma-separated status filter, rewritten before binding into the form "A','B" or into "All".
    /// </summary>
    string Status;
    string From_Date;
    string To_Date;
    string StartMonth;
    string EndMonth;
    string StartYear;
    string EndYear;
    string EmployeeID;
    string EmployeeName;
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    cls_Common objcls_Common = new cls_Common();
    Rpt_Common rptcommon = new Rpt_Common();
    DataTable dtLeaveTransactionView = new DataTable();
    DataSet dsYearSetting = new DataSet();
    string strSwipeCardNo = string.Empty;
    string strEmployeeName = string.Empty;
    string strEmployeeCodeId = string.Empty;
    string SelectedShift = string.Empty;
    string strSwipeCard = "";
    /// <summary>
    /// Result of the last sanction query; BindManualEntrySanctionDetails also puts it in
    /// Session["DataManualEntrySanction"].
    /// </summary>
    DataTable dtManualEntrySanctionView = new DataTable();
    /// <summary>
    /// Set from the license check for page 185 only when IsPostBack is false; on postbacks it keeps
    /// its initial 0.
    /// </summary>
    int payrollConfig = 0;

    #endregion

    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        // The grid stylesheet path is read from session on every request, postbacks included.
        gdOndutySanctionView.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);
        int ErrLicenceCount = 0;

        if (!IsPostBack)
        {
            // A result of 0 selects menu id "248" and anything else selects "174"; UserRights uses
            // the same two ids.
            payrollConfig = objcls_Common.CheckPageExistsInLicense(185);
            if (payrollConfig == 0)
            {
                objcls_Common.menu("Approvals", "248");
            }
            else
            {
                objcls_Common.menu("Approvals", "174");
            }
        }

        string strLang = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set is named after the session language and is read from the
        // App_GlobalResources assembly, so every later rm.GetString call depends on that session
        // value.
        rm = new ResourceManager(strLang, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        //Load Language Tags
        LoadStrings(ci);

        string ConfirmInfo = "";
        ConfirmInfo = "<script language='javascript'>";
        // Localized alert texts are put straight into a startup script as JavaScript string
        // literals for the client-side MaxLengthh and SetAlertMessages_DeleteRestore functions.
        ConfirmInfo = ConfirmInfo + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        ConfirmInfo = ConfirmInfo + "SetAlertMessages_DeleteRestore('" + rm.GetString("Alert_ConfirmDelete") + "','" +
            rm.GetString("Alert_SelectItemsToDelete") + "','" + rm.GetString("Alert_ConfirmDeletePermanent") + "','" +
            rm.GetString("Alert_Areyousuretorestore") + "','" + rm.GetString("Alert_SelectItemsToRestore") + "','" +
            rm.GetString("Alert_SelectItemToForwarded") + "','" + rm.GetString("Alert_SelectItemToApproved") + "');";
        ConfirmInfo = ConfirmInfo + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", ConfirmInfo);

        //To check the User Rights

        UserRights();

        // The same pattern repeats for every filter below: a query-string value wins and is
        // written to session, otherwise a non-empty session value is used, otherwise the field
        // keeps its default.
        if (Request.QueryString["Shift"] != null)
        {
            SelectedShift = Convert.ToString(Request.QueryString["Shift"]);
            Session["OndutyID"] = Convert.ToString(Request.QueryString["Shift"]);
        }
        else
        {
            if (Convert.ToString(Session["OndutyID"]) != string.Empty)
            {
                SelectedShift = Convert.ToString(Session["OndutyID"]);
            }
        }

        if (Request.QueryString["Status"] != null)
        {
            Status = Request.QueryString["Status"].ToString();
            Session["OndutyStatus"] = Status;
        }
        else
        {
            Status = Convert.ToString(Session["OndutyStatus"]);
        }

        if (Request.QueryString["FromDate"] != null)
        {

            From_Date = Request.QueryString["FromDate"].ToString();
            Session["ODFrmDate"] = Request.QueryString["FromDate"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODFrmDate"]) != string.Empty)
            {
                From_Date = Convert.ToString(Session["ODFrmDate"]);
            }
        }

        if (Request.QueryString["ToDate"] != null)
        {
            To_Date = Request.QueryString["ToDate"].ToString();
            Session["ODToDate"] = Request.QueryString["ToDate"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODToDate"]) != string.Empty)
            {
                To_Date = Convert.ToString(Session["ODToDate"]);
            }
        }

        if (Request.QueryString["EmpId"] != null)
        {
            EmployeeID = Request.QueryString["EmpId"].ToString();
            Session["ODEmpID"] = Request.QueryString["EmpId"].ToString();
        }
        else
        {
            if (Convert.ToString(Session["ODEmpID"]) != string.Empty)
            {
                EmployeeID = Convert.ToString(Session["ODEmpID"]);
            }
        }

        if (Request.QueryString["EmpName"] != null)
        {
            EmployeeName = Request.QueryString["EmpName"].ToString();
            Session["ODEmpName"] = Request.QueryString["EmpName"].ToString();

        }
        else
        {
            if (Convert.ToString(Session["ODEmpName"]) != string.Empty)
            {
                EmployeeName = Convert.ToString(Session["ODEmpName"]);
            }
        }

        // Convert.ToInt32 throws FormatException when EmpCategory is not a whole number; EmpType
        // below behaves the same way.
        if (Request.QueryString["EmpCategory"] != null)
        {
            EmployeeCategory = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
            Session["ODEmpCat"] = Convert.ToInt32(Request.QueryString["EmpCategory"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODEmpCat"]) != string.Empty)
            {
                EmployeeCategory = Convert.ToInt32(Session["ODEmpCat"]);
            }
        }

        if (Request.QueryString["EmpType"] != null)
        {
            EmployeeType = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
            Session["ODEmpType"] = Convert.ToInt32(Request.QueryString["EmpType"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODEmpType"]) != string.Empty)
            {
                EmployeeType = Convert.ToInt32(Session["ODEmpType"]);
            }
        }
        //Added for swipe card transaction
        if (Request.QueryString["SwipeCard"] != null)
        {
            strSwipeCard = Convert.ToString(Request.QueryString["SwipeCard"]);
            Session["ODSwipeCard"] = Convert.ToString(Request.QueryString["SwipeCard"].ToString());
        }
        else
        {
            if (Convert.ToString(Session["ODSwipeCard"]) != string.Empty)
            {
                strSwipeCard = Convert.ToString(Session["ODSwipeCard"]);
            }
        }
        //Ends Here
        LevelId = rptcommon.getNodes(Convert.ToInt32(Session["parentLevelId"]), Convert.ToString(Session["LevelRights"]));
        // Session["MDateFormat"] must be set, because calling ToString on a missing value throws
        // NullReferenceException.
        gstrDateFormat = this.Session["MDateFormat"].ToString();

        // Only non-empty dates are converted from the session date format; empty dates stay empty
        // so the year defaults below can fill them.
        if (From_Date != string.Empty && From_Date != null)
        {
            From_Date = objcls_Common.DateConvertion(gstrDateFormat, From_Date);
        }

        if (To_Date != string.Empty && To_Date != null)
        {
            To_Date = objcls_Common.DateConvertion(gstrDateFormat, To_Date);
        }

        if (Request.QueryString["isNotification"] != null)
        {
            if (Convert.ToString(Session["parentLevelId"]) == null)
                Session["parentLevelId"] = "0";

            LevelId = "0";
            
        }

        if (!IsPostBack)
        {


            string strDateFormat = String.Empty;
            string strMessage = String.Empty;
            string strApprovalValue = "";
            string strScript = "";
            int intCompanyId = 0;
            // The approval checks run only when the page is not opened from the dashboard and not
            // from a notification; both of those paths skip straight to the level reset.
            if (Convert.ToString(Session["isDashBoard"]) == "No" || Session["isDashBoard"] == null)
            {
                if (Request.QueryString["isNotification"] == null)
                {
                    strScript += "<script language='javascript'>";
                    bool chk = true;
                    string ModuleType = "Approval";

                    // A missing or zero parentLevelId means no company is selected, so the page
                    // shows an alert, closes the window and returns without binding the grid.
                    if (Session["parentLevelId"] == null)
                    {
                        chk = false;
                    }
                    else if (Convert.ToInt32(Session["parentLevelId"]) == 0)
                    {
                        chk = false;
                    }

                    if (chk == false)
                    {
                        strScript = strScript + "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');window.close();";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("AlertManualApproval", strScript);
                        return;
                    }

                    // The approval setting is looked up for the top-level company of the selected
                    // level, not for the level itself.
                    intCompanyId = getParentCompany(Convert.ToInt32(Session["parentLevelId"]));
                    //Checking Approval Status
                    strApprovalValue = GetApprovalStatus(intCompanyId, ModuleType);
                    // Each result that blocks the page shows a localized alert, goes to another
                    // page with location.replace and returns before binding. An empty result falls
                    // through and the grid is bound.
                    if (strApprovalValue == "ApprovalNotRequired")
                    {
                        strApprovalValue = rm.GetString("Alert_ApprovalNotRequiredforthiscompany", ci);
                        strScript = strScript + "alert('" + strApprovalValue + "');location.replace('TA_UI_Transactions_OnDutySanction.aspx');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("AlertManualApproval", strScript);
                        return;
                    }
                    else if (strApprovalValue == "ApprovalRequired")
                    {
                    }
                    else if (strApprovalValue == "NotDefined")
                    {
                        strApprovalValue = rm.GetString("Alert_ApprovalSettingsnotdefinedforthiscompany", ci);
                        strScript = strScript + "alert('" + strApprovalValue + "');location.replace('../Organization%20Settings/Organization_ShiftSetting.aspx');";
                        strScript += "</script>";
                        this.Page.RegisterStartupScript("AlertManualApproval", strScript);
                        return;
                    }
                }
                else
                {
                    if (Convert.ToString(Session["parentLevelId"]) == null)
                        Session["parentLevelId"] = "0";

                    LevelId = "0";
                }

                
            }
            else
            {
                if (Convert.ToString(Session["parentLevelId"]) == null)
                    Session["parentLevelId"] = "0";

                LevelId = "0";
         
            }
        

            // Reads the date format again; the value is the same as the one set earlier in this
            // request.
            gstrDateFormat = this.Session["MDateFormat"].ToString();    


            // To get Year Start Date And Year End Date

            dsYearSetting = objYearSettingsEventData.GetActiveYearSettings();
            // With no active year setting, first load returns before binding, so the grid stays
            // empty.
            if (dsYearSetting.Tables[0].Rows.Count <= 0)
            {
                return;
            }

            StartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            StartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            vmonthValue = MonthValue(StartMonth);
            // The year starts on day 1 of its start month, for example "April" gives "4/1/"
            // followed by StartYear.
            startDate = vmonthValue.ToString() + "/1/" + StartYear;

            EndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            EndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
            vmonthValue = MonthValue(EndMonth);
            int endYearValue;
            // The last day of the end month is used when both month and year are valid; for
            // example "February" in a non-leap year gives 28 and endDate "2/28/" plus the year. An
            // unknown month (0) or a bad year falls back to 31.
            int endDay = (vmonthValue >= 1 && vmonthValue <= 12 && int.TryParse(EndYear, out endYearValue) && endYearValue >= 1 && endYearValue <= 9999) ? DateTime.DaysInMonth(endYearValue, vmonthValue) : 31;
            endDate = vmonthValue.ToString() + "/" + endDay.ToString() + "/" + EndYear;

            // "0" means no level filter and is passed to the data layer as null; this happens only
            // on first load.
            if (LevelId == "0")
            {
                LevelId = null;
            }

            // An empty date filter is filled from the year range, so by default the grid shows the
            // whole active year.
            if (From_Date == String.Empty)
            {
                From_Date = startDate;
            }
            if (To_Date == String.Empty)
            {
                To_Date = endDate;                
            }

            
        }

        //To Bind Sanction Details
        if (Status == "Approved,Pending,Resend,Forwarded,Rejected,Reply")
        {
            Status = "All";
        }

        if (Status != null && Status != "")
        {
            // Doubles apostrophes and then turns each comma into "','", so "Approved,Pending"
            // becomes "Approved','Pending", which fits inside outer quotes in a SQL IN list.
            Status = Status.Replace("'", "''").Replace(",", "','");
        }

        // Runs on every request, postbacks included, so the grid is rebuilt from the current
        // filters each time.
        BindManualEntrySanctionDetails();


    }

    //Load Customized Grid Caption
    private void LoadStrings(CultureInfo ci)
    {
        // Sets grid captions by position for columns 1 to 9, so the grid must have at least ten
        // columns and keep this order; column 0 keeps its own caption.
        lbl_Header.Text = rm.GetString("OnDutyApproval_Header", ci);
        btnBack.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        gdOndutySanctionView.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);
        gdOndutySanctionView.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);
        gdOndutySanctionView.Columns[3].Caption = rm.GetString("ManualTimeEntry_ManualTimeEntryDate", ci);
        gdOndutySanctionView.Columns[4].Caption = rm.GetString("OnDuty_InDate", ci);
        gdOndutySanctionView.Columns[5].Caption =  rm.GetString("OnDuty_InTime", ci);
        gdOndutySanctionView.Columns[6].Caption = rm.GetString("OnDuty_OutDate", ci);
      
        gdOndutySanctionView.Columns[7].Caption = rm.GetString("OnDuty_OutTime", ci);
        gdOndutySanctionView.Columns[8].Caption = rm.GetString("email_Reason", ci);
        gdOndutySanctionView.Columns[9].Caption = rm.GetString("email_Status", ci);
    }

    #region UserDefind_Function

    //To Check User Rights
    private void UserRights()
    {
        // Screen 248 is checked when payrollConfig is 0 and screen 174 otherwise; on postbacks
        // payrollConfig is still 0, so 248 is used.
        int strScreenId = 0;
        if (payrollConfig == 0)
        {
            strScreenId = 248;
        }
        else
        {
            strScreenId = 174;
        }

        // Asks for the view right of the user's group on that screen; an empty first table sends
        // the user to the landing page.
        ds_Checkuser = objCheckUser.checkRights(strScreenId, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("TransactionLandingPage.aspx");
        }

    }

    #endregion
      
    //To Bind Sanction details
    public void BindManualEntrySanctionDetails()
    {


        // SuperAdmins and users whose HasSpecialRights is "True" get the SuperAdmin query;
        // everyone else gets the per-user query with the same arguments.
        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
        {
            // parentLevelId is cast to Int16, so a value above 32767 throws OverflowException.
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutyEntrySanctionForSuperAdmin(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID, EmployeeName, EmployeeCategory, EmployeeType, From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), (Int16)Convert.ToInt16(Session["parentLevelId"])); ;
            // The row count and the table are stored in session for use after this request.
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
        }
        else
        {
            dtManualEntrySanctionView = objManualEntryEventData.GetOnDutySanctionForUser(Convert.ToInt32(Session["EmpAutoId"]), LevelId, Status, EmployeeID, EmployeeName, EmployeeCategory, EmployeeType, From_Date, To_Date, strSwipeCard, Convert.ToString(Session["UserGroupName"]), (Int16)Convert.ToInt16(Session["parentLevelId"]));
            Session["TotalEmployees"] = dtManualEntrySanctionView.Rows.Count;
            Session["DataManualEntrySanction"] = dtManualEntrySanctionView;
          }

        // Both branches bind the same table, so an empty result still binds and shows an empty
        // grid.
        if (dtManualEntrySanctionView.Rows.Count > 0)
        {
            gdOndutySanctionView.DataSource = dtManualEntrySanctionView;
            gdOndutySanctionView.DataBind();
        }
        else
        {
            gdOndutySanctionView.DataSource = dtManualEntrySanctionView;
            gdOndutySanctionView.DataBind();
        }
    }

    //To Get Employee Company
    public int getParentCompany(int iEmployeeLevelID)
    {
        // Looks up the parent chain for the given level and returns the LevelID of its first row;
        // a null DataSet or a table with no rows returns 0.
        org_levelsEventData objOrg_levelsEventData = new org_levelsEventData();
        objOrg_levelsEventData.GetOrgParentLevels_FromID(iEmployeeLevelID);
        DataSet ds = new DataSet();
        ds = objOrg_levelsEventData.GetOrgParentLevels();
        int iParentLevelID = 0;
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                iParentLevelID = Convert.ToInt32(ds.Tables[0].Rows[0]["LevelID"].ToString());
            }
        }

        return iParentLevelID;
    }
    //To Get Approval Status
    public string GetApprovalStatus(int intCompanyId, string strModule)
    {
        int ErrLicenceCount = 0;
        // Approval settings are read only when license check 228 returns 1; any other result
        // returns "ApprovalRequired" with no lookup.
        ErrLicenceCount = objcls_Common.CheckPageExistsInLicense(228);
        string strApprovalStatus = string.Empty;
        if (ErrLicenceCount == 1)
        {
            DataSet arrEmpInformation = new DataSet();
            ShiftEvenData objShiftEventData = new ShiftEvenData();
            // The column named by strModule ("Approval" from Page_Load) in the first settings row
            // decides the result: false gives "ApprovalNotRequired", any other value gives
            // "ApprovalRequired", and no rows gives "NotDefined".
            arrEmpInformation = objShiftEventData.SelectApprovalSettings(intCompanyId);

            // A null DataSet or one with no tables leaves the result empty, which matches none of
            // the checks in Page_Load, so the grid is still bound.
            if (arrEmpInformation != null)
            {
                if (arrEmpInformation.Tables.Count > 0)
                {
                    if (arrEmpInformation.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToBoolean(arrEmpInformation.Tables[0].Rows[0][strModule]) == false)
                        {
                            strApprovalStatus = "ApprovalNotRequired";
                        }
                        else
                        {
                            strApprovalStatus = "ApprovalRequired";
                        }
                    }
                    else
                    {
                        strApprovalStatus = "NotDefined";
                    }

                }
            }
        }
        else
        {
            strApprovalStatus = "ApprovalRequired";
        }

        return strApprovalStatus;
    }
    //To Get the Month Value
    public int MonthValue(string monthName)
    {
        // Matches exact English month names with case-sensitive comparison, so "january" or "Jan"
        // returns 0.
        if (monthName == "January")
            return 1;
        if (monthName == "February")
            return 2;
        if (monthName == "March")
            return 3;
        if (monthName == "April")
            return 4;
        if (monthName == "May")
            return 5;
        if (monthName == "June")
            return 6;
        if (monthName == "July")
            return 7;
        if (monthName == "August")
            return 8;
        if (monthName == "September")
            return 9;
        if (monthName == "October")
            return 10;
        if (monthName == "November")
            return 11;
        if (monthName == "December")
            return 12;

        return 0;
    }    
    protected void btnBack_Click(object sender, System.EventArgs e)
    {
        // Any dashboard flag other than "Yes" goes back to a sanction page chosen by license check
        // 185. The dashboard path passes the current level, start date and shift in the query
        // string.
        if (Convert.ToString(Session["isDashBoard"]) != "Yes")
        {
            int ErrLicenceCount = 0;
            ErrLicenceCount = objcls_Common.CheckPageExistsInLicense(185);
            if (ErrLicenceCount == 0)
            {

                Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=Onduty");
            }
            else
            {
                Response.Redirect("../Transactions/TA_UI_Transactions_OnDutySanction.aspx");
            }
        }
        else
        {
            // From_Date here is the value Page_Load already converted in this postback; LevelId
            // may be "0" or a node list.
            Response.Redirect("../DashBoard.aspx?LevelId=" + LevelId + "&From_Date=" + From_Date + "&Shift=" + SelectedShift + "");
        }
    }
}
