/*
 * Approvers use this page to change the status of one permission application, found by the
 * Permission_Id query value, to Approved, Forwarded, Pending or Rejected. On every request
 * Page_Load loads localised captions, checks view rights and rebuilds the conversation table. On
 * the first request it fills the details through SanctionViewDetails and sets which radio buttons
 * and whether Save are enabled. That depends on whether the signed-in employee (Session EmpAutoId)
 * is the reporting-to person, the sanction authority, both, or a SuperAdmin. When no menu is
 * stored yet, it also builds the menu HTML into Session and puts the active-year text in the
 * application cache. btn_Save_Click rereads the record, writes the new status and remarks, resets
 * the processed-data flag for the permission date, emails and texts the parties, then alerts and
 * returns to the sanctions list.
 */
using System;
using System.Data.SqlClient;
using System.Configuration;
using System.Web;
using System.Data;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using System.Net.Mail;
using System.Net.Mime;
using System.Drawing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Collections.Generic;
using System.Web.Configuration;


/// <summary>
/// Every decision here reads Session keys such as EmpAutoId, UserGroupName, userGroup_Id,
/// MDateFormat and MTimeFormat, so these must already be set when the page is requested.
/// </summary>
public class Transactions_TA_UI_Transactions_PermissionSanctionModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Controls declared in the markup. Code sets their Text, Enabled and Checked values. The radio
    /// buttons' Enabled and Checked states set on the first request are the ones still in place
    /// when Save is posted back.
    /// </summary>
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_empid;
    protected Label lblempid;
    protected Label lbl_EmpName;
    protected Label lbl_EmployeeName;
    protected Label lbl_Permissiondate;
    protected Label lblPermissionDate;
    protected Label lbl_PermissionFromTime;
    protected Label lblPermissionFromTime;
    protected Label lbl_PermissionToTime;
    protected Label lblPermissionToTime;
    protected Label lbl_Reason;
    protected Label lblReason;
    protected Label lbl_Remarks;
    protected TextBox txtRemarks;
    protected HtmlGenericControl divLeaveConversation;
    protected HtmlGenericControl divComments;
    protected Label lblStatus;
    protected RadioButton rbApproved;
    protected RadioButton rbForwarded;
    protected RadioButton rbPending;
    protected RadioButton rbRejected;
    protected Label lbl_Error;
    protected LinkButton btn_Save;
    protected LinkButton btn_Cancel;

    /// <summary>
    /// Datasets filled by data-access calls during a request. Page fields are rebuilt on every
    /// request, so none of these keep data from an earlier request.
    /// </summary>
    DataSet ds_RecordsCountLeaveReportingTo = new DataSet();
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    SMSNotification objsms = new SMSNotification();
    bool blnCheckSMS = true;
    DataTable dtSanctionView = new DataTable();
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    PermissionEventData objPermissionEventData = new PermissionEventData();
    cls_Common objClassCommon = new cls_Common();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// Starts true on each request. Only the catch block of SendMailToApplicant sets it false, and
    /// btn_Save_Click reads it to choose between the saved alert and the saved-but-email-not-sent
    /// alert.
    /// </summary>
    bool checkEmail = true;
    /// <summary>
    /// This area is to declare the properties to be used
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// rm is created and ci is taken from the thread culture in Page_Load. Every GetString lookup
    /// in LoadStrings, ControlCreation, SendMailToApplicant and btn_Save_Click relies on Page_Load
    /// having set both first.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// PermissionApplication_Id and Permission_Id both come from the same Permission_Id query
    /// value. Page_Load sets the first for the approver lookup, and the other methods re-read the
    /// query into the second.
    /// </summary>
    int PermissionApplication_Id;
    int Permission_Id;
    int Employee_Id;
    /// <summary>
    /// On the first request this holds the Status query value, the status the list page passed in,
    /// and SanctionViewDetails reads it. In btn_Save_Click it is replaced by the status picked with
    /// the radio buttons.
    /// </summary>
    string Status;
    string Remarks;
    string EmployeeEamilId;
    string strEmailIdSanctionAuthority;
    string EmployeeName;
    string Employee_Code_Id;
    string gstrDateFormat;
    string strlevelName;
    string gstrTimeFormat;

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
    }

    DataSet dsLeaveConversation = new DataSet();
    /// <summary>
    /// Filled with the standalone HTML document that buildPage makes from the conversation rows, on
    /// each request that has at least one conversation entry.
    /// </summary>
    string strHtml = string.Empty;

    /// <summary>
    /// Runs on every request, including the Save postback. So UserRights, LoadStrings and
    /// ControlCreation always run before btn_Save_Click. The role-based enabling of buttons only
    /// happens when IsPostBack is false.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        //For Resources
        base.Page_Load(sender, e);

        //For Multilingual
        string strLangCode = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language code is the resource base name, for example Resources.Resource_AR
        // as tested in loadMenu. Every caption and alert comes from this manager with the thread
        // culture.
        rm = new ResourceManager(strLangCode, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        //This is to pass the Alert Messages which ever needed in aspx.cs
        string altMesg = "";
        // Builds one startup script that hands localised alert texts to the client functions
        // MaxLengthh and SetAlertMessages. Each resource string is placed inside single quotes in
        // the generated JavaScript, in the order those functions take them.
        altMesg += "<script language='javascript'>";
        altMesg = altMesg + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        altMesg = altMesg + "SetAlertMessages('" + rm.GetString("Alert_LeaveType", ci) + "',";
        altMesg = altMesg + "'" + rm.GetString("Alert_LeaveRestictHoliday", ci) + "',";
        altMesg = altMesg + "'" + rm.GetString("Alert_Fromdate", ci) + "',";
        altMesg = altMesg + "'" + rm.GetString("Alert_ToDate", ci) + "',";
        altMesg = altMesg + "'" + rm.GetString("Alert_FillReasons", ci) + "',";
        altMesg = altMesg + "'" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        altMesg += "</script>";

        // Convert.ToInt32 on a missing query value returns 0, so a request without Permission_Id
        // works with id 0.
        PermissionApplication_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);

        Page.RegisterStartupScript("SetAlertMessages", altMesg);

        // If the user group has no view rights, UserRights redirects. The redirect ends this
        // request, so nothing below it runs.
        UserRights();
        Session["SanctionSelected"] = "2";
        if (!IsPostBack)
        {
            objClassCommon.menu("Approvals", "248");

            #region for back Ref
            // Any stored SanctionUrl is discarded on the first load of this page.
            if (Session["SanctionUrl"] != null)
            {
                Session["SanctionUrl"] = null;
            }
            #endregion for Back Ref

            #region to Enable and Diable Approve before Forward and Pending
            // For users other than SuperAdmin, two counts keyed by the signed-in employee set the
            // starting restrictions. A positive reporting-to count disables Approve, and a
            // positive sanction count disables Forward and Pending. The role checks below can
            // enable them again. Both results are read at Tables[0].Rows[0], so each query must
            // return a row.
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
            {
                ds_RecordsCountLeaveReportingTo = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));
                if (Convert.ToInt32(ds_RecordsCountLeaveReportingTo.Tables[0].Rows[0]["RecordsCount"]) > 0)
                {
                    rbApproved.Enabled = false;
                }
                dsRecordsCount = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));
                if (Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["RecordsCount"]) > 0)
                {
                    rbForwarded.Enabled = false;
                    rbPending.Enabled = false;
                }
            }

            #endregion

            // Status must be read from the query before SanctionViewDetails runs, because that
            // method uses it to choose the checked radio button for rejected applications.
            Status = Request.QueryString["Status"];
            SanctionViewDetails();

            // Returns the Reporting_To and Leave_Sanc_Authority employee ids for this application.
            // Row 0 is read directly below, so a row must exist whenever those branches run.
            ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(PermissionApplication_Id);

            // For statuses other than Approved and Rejected, the role decides the options. If
            // EmpAutoId equals both ids, Approve is enabled. If it equals only Reporting_To, only
            // Forward is enabled, and Save is also disabled when the incoming Status is Forwarded.
            // If it equals only Leave_Sanc_Authority, Approve is enabled. SuperAdmin gets all four
            // buttons enabled.
            if (Status != "Approved" && Status != "Rejected")
            {
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                    {
                        rbApproved.Enabled = true;
                    }
                    else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                    {

                        rbApproved.Enabled = false;
                        rbForwarded.Enabled = true;
                        rbPending.Enabled = false;
                        if (Status == "Forwarded")
                        {
                            btn_Save.Enabled = false;
                            // Clearing OnClientClick removes any client script set on the Save
                            // button, so it cannot run on the disabled link.
                            btn_Save.OnClientClick = null;
                        }

                    }
                    else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                    {
                        rbApproved.Enabled = true;

                    }
                }
                else
                {
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                }
            }
            else if (Status == "Approved")
            {
                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                {
                    btn_Save.Enabled = false;
                    btn_Save.OnClientClick = null;
                }
                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                {
                    btn_Save.Enabled = false;
                    btn_Save.OnClientClick = null;
                }
            }

            // The menu and year label are built only when TopMenuPrevious is empty. loadMenu fills
            // that key, so later requests skip this block. LoadYear runs before GenerateMenu here,
            // so the label shows whatever year text was already in the cache.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                LoadYear();
                GenerateMenu();
                loadMenu();
            }
            objClassCommon.menu("Approvals", "248");

        }
        // Runs on postbacks too, because the conversation table is added in code and is not
        // recreated by the page framework. It has to be built again on every request.
        ControlCreation();

    }

    #region loadMenu
    /// <summary>
    /// Builds the menu HTML from up to three levels of getUserMenu results for the session user
    /// group and stores it in Session. Each child level is a separate query per parent pageid, so
    /// the number of queries grows with the number of items. The Arabic resource set uses different
    /// markup and takes report sub-menus from getReportMenu instead of a third getUserMenu level.
    /// </summary>
    private void loadMenu()
    {
        CultureInfo ci;
        string strLangCode = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strLangCode, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        string strDemo = string.Empty;
        // Only the values Standard and Express are passed on to getUserMenu. A missing or other
        // Demo value leaves an empty string.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                strDemo = "Standard";
            }
            else if ((Session["Demo"].ToString() == "Express"))
            {
                strDemo = "Express";
            }
        }
        cls_Common objMenu = new cls_Common();
        DataSet ds = new DataSet();
        DataSet ds1 = new DataSet();
        DataSet ds2 = new DataSet();
        DataSet ds3 = new DataSet();
        int xmlCount = 0;
        int ic = 0;
        int counter = 1;
        string strMenu = "";
        #region Arabic
        if (strLangCode == "Resources.Resource_AR")
        {
            strMenu += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";
            strMenu = "<ul class='treeview-menu'>";
            // A missing userGroup_Id converts to 0, and 0 skips menu building, so the stored menu
            // ends up with no items.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                //start Level 1
                ds = objMenu.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strDemo);


                for (int j = 0; j <= ds.Tables[0].Rows.Count - 1; j++)
                {


                    string strMenuName = ds.Tables[0].Rows[j]["displayName"].ToString();

                    #region This region is for bind top menu only

                    // Labels and tooltips are resource lookups keyed by the displayName column. A
                    // displayName with no matching resource key returns null, which concatenates
                    // as an empty label.
                    strMenu += "<li class='hasmore'>" + "<a href='" + ds.Tables[0].Rows[j]["path"] + "' title='" + rm.GetString(strMenuName, ci) + " '><span>" + rm.GetString(strMenuName, ci) + "</span> </a>";
                    #endregion This region is for bind top menu only

                    #region This region is used to display subMenu Inside Menu
                    //End level1

                    //Start level 2
                    ds1 = objMenu.getUserMenu(Convert.ToInt32(ds.Tables[0].Rows[j]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);

                    strMenu += "<ul class='treeview-menu'>";

                    for (int k = 0; k <= ds1.Tables[0].Rows.Count - 1; k++)
                    {
                        string strMenuSubName = ds1.Tables[0].Rows[k]["displayName"].ToString();
                        string[] strNavPath = (ds.Tables[0].Rows[j]["path"].ToString()).Split("/".ToCharArray());
                        if (ds1.Tables[0].Rows[k]["path"].ToString() != string.Empty)
                        {
                            strMenu += "<li class='hasmore'>" + "<a href='" + ds1.Tables[0].Rows[k]["path"] + "' title='" + rm.GetString(strMenuSubName, ci) + " '>" + rm.GetString(strMenuSubName, ci) + " </a>";
                        }
                        else
                        {
                            strMenu += "<li class='hasmore'>" + "<a title='" + rm.GetString(strMenuSubName, ci) + " '><span class='nav-arrow'>" + rm.GetString(strMenuSubName, ci) + " </span></a>";

                        }

                        #region You are not able to see reports unless your license supports
                        // The report menu is queried again for each second-level item. A ds3 row
                        // whose ParentIdForSubMenu equals the item's pageId adds a nested dropdown
                        // listing that parent's report entries.
                        ds3 = objMenu.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int z = 0; z <= ds3.Tables[0].Rows.Count - 1; z++)
                        {

                            if (ds1.Tables[0].Rows[k]["pageId"].ToString() == ds3.Tables[0].Rows[z]["ParentIdForSubMenu"].ToString())
                            {
                                ds2 = objMenu.getReportMenu(ds3.Tables[0].Rows[z]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));

                                strMenu += "<ul class='dropdown'>";

                                for (int m = 0; m <= ds2.Tables[0].Rows.Count - 1; m++)
                                {

                                    string strMenuChildName = ds2.Tables[0].Rows[m]["displayName"].ToString();

                                    strMenu += "<li class='hasmore'>" + "<a href='" + ds2.Tables[0].Rows[m]["path"] + "' title='" + rm.GetString(strMenuChildName, ci) + " '>" + rm.GetString(strMenuChildName, ci) + "</a></li>";

                                }

                                strMenu += "</ul>";

                            }
                        }
                        #endregion You are not able to see reports unless your license supports
                        strMenu += "</li>";
                    }

                    strMenu += "</ul>";
                    //End level 2
                    strMenu += "</li>";

                    ds1.Dispose();
                    //End First LayerMenu
                    xmlCount++;


                    #endregion

                }
            }
            strMenu += "</ul>";
            strMenu += "</div>";
        }
        #endregion Arabic
        else
        {

            // Each top-level item uses three resource keys built from displayName: the name
            // itself, name + _Title for the tooltip, and name + _Icon for an image file under
            // dist/img. For example, displayName Approvals looks up Approvals, Approvals_Title and
            // Approvals_Icon.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                //start Level 1
                //taken 1st level menu in ds - dataset
                ds = objMenu.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), strDemo);


                for (int j = 0; j <= ds.Tables[0].Rows.Count - 1; j++)
                {


                    string strMenuName = Convert.ToString(ds.Tables[0].Rows[j]["displayName"]);
                    string strMenuNameTitle = strMenuName + "_Title";
                    string strMenuIcon = strMenuName + "_Icon";

                    //End level1
                    //Start level 2
                    //taken 2nd level menu in ds1 - dataset

                    ds1 = objMenu.getUserMenu(Convert.ToInt32(ds.Tables[0].Rows[j]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);



                    // Items with children get a right arrow and open a treeview list, which is
                    // closed after the child loop. Items with no children are rendered as plain
                    // links.
                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        strMenu += "<li id='" + Convert.ToString(ds.Tables[0].Rows[j]["displayName"]) + "'><a class='menu-hed' href='"
                            + ds.Tables[0].Rows[j]["path"] + "' id='" + Convert.ToString
                            (ds.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strMenuNameTitle, ci) + " '><img class='icon' src='dist/img/"
                            + rm.GetString(strMenuIcon, ci) + "'><span>" + rm.GetString(strMenuName, ci) + "</span>"
                            + "<i class='fa fa-angle-right pull-right'></i></a>";


                        strMenu += "<ul class='treeview-menu'>";

                    }
                    else
                    {
                        strMenu += "<li id='" + Convert.ToString(ds.Tables[0].Rows[j]["displayName"]) + "'><a class='menu-hed' href='"
                           + ds.Tables[0].Rows[j]["path"] + "' id='" + Convert.ToString
                           (ds.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strMenuNameTitle, ci) + " '><img class='icon' src='dist/img/"
                           + rm.GetString(strMenuIcon, ci) + "'><span>" + rm.GetString(strMenuName, ci) + "</span></a>";
                    }

                    for (int k = 0; k <= ds1.Tables[0].Rows.Count - 1; k++)
                    {


                        string strMenuSubName = Convert.ToString(ds1.Tables[0].Rows[k]["displayName"]);

                        string strMenuSubNameTitle = strMenuSubName + "_Title";

                        string[] strNavPath = (Convert.ToString(ds.Tables[0].Rows[j]["path"]).Split("/".ToCharArray()));
                        // A second-level item with an empty path gets no href and gets an arrow.
                        // It acts as a heading for its third-level list.
                        if (ds1.Tables[0].Rows[k]["path"].ToString() != string.Empty)
                        {

                            strMenu += "<li id='" + Convert.ToString(ds1.Tables[0].Rows[k]["displayName"])
                                + "'><a href='" + ds1.Tables[0].Rows[k]["path"] + "' id='" + ds1.Tables[0].Rows[k]["pageid"]
                                    + "' title='" + rm.GetString(strMenuSubNameTitle, ci) + " '><i class='fa fa-circle-o'></i>"
                                    + rm.GetString(strMenuSubName, ci) + " </a>";
                        }
                        else
                        {
                            strMenu += "<li id='" + Convert.ToString(ds1.Tables[0].Rows[k]["displayName"])
                                   + "'><a id='" + Convert.ToString(ds1.Tables[0].Rows[k]["pageid"]) + "' title='"
                                   + rm.GetString(strMenuSubNameTitle, ci) + " '><i class='fa fa-circle-o'></i>"
                                   + rm.GetString(strMenuSubName, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";

                        }

                        //start level 3
                        ds2 = objMenu.getUserMenu(Convert.ToInt32(ds1.Tables[0].Rows[k]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), strDemo);



                        if (ds2.Tables[0].Rows.Count > 0)
                        {
                            strMenu = strMenu + "<ul class='treeview-menu' id='" + ds1.Tables[0].Rows[k]["displayname"].ToString() + "' style='padding:10px'>";
                            ////End level 2

                            //Start level 3

                            for (int m = 0; m <= ds2.Tables[0].Rows.Count - 1; m++)
                            {



                                string strMenuChildName = Convert.ToString(ds2.Tables[0].Rows[m]["displayName"]);
                                string strMenuChildNameTitle = strMenuChildName + "_Title";

                                strMenu += "<li class='active' id='" + Convert.ToString(ds2.Tables[0].Rows[m]["displayName"])
                                    + "' style='padding-left:8px'><a href='" + ds2.Tables[0].Rows[m]["path"] + "' id='" + ds2.Tables[0].Rows[m]["pageid"]
                                        + "' title='" + rm.GetString(strMenuChildNameTitle, ci) + " '><i class='fa fa-circle-o'></i>"
                                        + rm.GetString(strMenuChildName, ci) + "</a>";



                                strMenu += "</li>";

                            }

                            // A separator item is added only when the third level has exactly two
                            // entries.
                            if (ds2.Tables[0].Rows.Count == 2)
                            {
                                strMenu += "<li class='line-spec'></li>";
                            }
                            //End level 3

                            strMenu += "</ul>";

                        }
                        strMenu += "</li>";







                    }
                    //End level 2

                    if (ds1.Tables[0].Rows.Count > 0)
                    {
                        strMenu += "</ul>";
                    }
                    strMenu += "</li>";






                    ds1.Dispose();
                    //End First LayerMenu
                    xmlCount++;




                }





            }
        }


        #region strMenu
        ds.Clear();
        ds.Dispose();
        // TopMenuPrevious holds the same HTML as TopMenu. Page_Load and UserRights rebuild the
        // menu only while this key is empty.
        Session["TopMenu"] = strMenu;
        Session["TopMenuPrevious"] = strMenu; //this is used to aviod the repeated lading of menu

        #endregion strMenu
    }
    #endregion loadMenu
    #region GenerateMenu
    /// <summary>
    /// This function us used to generate the top menu to dispay the acive YearSetting and the ActiveYearSetting is storing in cache
    /// </summary>
    protected void GenerateMenu()
    {
        // Reads the active year setting and stores its id, date range and FromDate in Session. It
        // also keeps a display text of the form StartMonth StartYear - EndMonth EndYear under the
        // application cache key ActiveYearSetting. That key is shared by all sessions and is what
        // LoadYear shows.
        cls_Common select = new cls_Common();
        DataSet ds = new DataSet();
        string DateData = string.Empty;
        string StYear = string.Empty;
        string EndYear = string.Empty;
        string StMonth = string.Empty;
        string EndMonth = string.Empty;
        ds = select.GetYearsetting();
        if (ds.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(ds.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(ds.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(ds.Tables[0].Rows[0]["YearSettingToDate"]);
            StYear = ds.Tables[0].Rows[0]["StartYear"].ToString();
            StMonth = ds.Tables[0].Rows[0]["StartMonth"].ToString();
            EndYear = ds.Tables[0].Rows[0]["EndYear"].ToString();
            EndMonth = ds.Tables[0].Rows[0]["EndMonth"].ToString();
            Session["SearchFromDate"] = Convert.ToDateTime(ds.Tables[0].Rows[0]["FromDate"]);


            DateData = StMonth + " " + StYear + " - " + EndMonth + " " + EndYear;
            // Convert.ToString turns a missing cache entry into an empty string, which triggers
            // the first insertion.
            string ActiveYearSettings = Convert.ToString(Cache["ActiveYearSetting"]);
            if (ActiveYearSettings == null || ActiveYearSettings == string.Empty)// for first time insertion into cache
            {

                // DateTime.MaxValue is the cache's value for no absolute expiry, so only the
                // sliding window of Session.Timeout minutes applies. NotRemovable keeps the entry
                // from being evicted when memory runs low.
                TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);

                // by assigning the slidelen the session timeout, you can help avoid session timeout
                HttpContext.Current.Cache.Insert("ActiveYearSetting"
                                                    , DateData, null, DateTime.MaxValue, ts
                                                    , System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else// for removing and reinserting in cache, if it is not the selected date
            {

                // The entry is replaced only when the text differs. Repeated calls with the same
                // year leave the existing entry and its sliding window alone.
                if (DateData != ActiveYearSettings)
                {

                    TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);

                    HttpContext.Current.Cache.Remove("ActiveYearSetting");

                    HttpContext.Current.Cache.Insert("ActiveYearSetting"
                                                        , DateData, null, DateTime.MaxValue, ts
                                                        , System.Web.Caching.CacheItemPriority.NotRemovable, null);


                }

            }
        }
        else
        {
            // With no year-setting row, the cache holds an empty string, which LoadYear shows as
            // no year. SearchFromDate becomes today's date formatted with Session MDateFormat,
            // which must be set at this point.
            TimeSpan ts = new TimeSpan(0, 0, HttpContext.Current.Session.Timeout, 0, 0);

            HttpContext.Current.Cache.Remove("ActiveYearSetting");

            HttpContext.Current.Cache.Insert("ActiveYearSetting"
                                                , "", null, DateTime.MaxValue, ts
                                                , System.Web.Caching.CacheItemPriority.NotRemovable, null);
            Session["SearchFromDate"] = Convert.ToDateTime(System.DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
        }
    }
    #endregion GenerateMenu

    #region This region is to load the Year and Fiter according the Year in cache
    /// <summary>
    /// This is to load the Year according to the value in cache
    /// </summary>
    private void LoadYear()
    {
        //This is to load the year in the dropdown from Cache.
        //This available in master
        Label LblYear = ((Label)this.Master.FindControl("lblYear"));
        // Both labels belong to the master page, so the page's master must contain controls with
        // the ids lblYear and lblYearData.
        Label LblYearData = ((Label)this.Master.FindControl("lblYearData"));

        // Shows the cached year text with English month names cut to three letters. For example,
        // text starting "January" becomes "Jan" and text ending "December" becomes "Dec". Each
        // month name is checked in turn, so both the start and end months are shortened.
        string ActiveYearSettings = Convert.ToString(Cache["ActiveYearSetting"]);
        if (ActiveYearSettings != null && ActiveYearSettings != "")
        {

            LblYear.Text = rm.GetString("Year", ci);

            LblYearData.Text = ActiveYearSettings;
            if (LblYearData.Text.Contains("January"))
            {
                LblYearData.Text = LblYearData.Text.Replace("January", "Jan");
            }

            if (LblYearData.Text.Contains("February"))
            {
                LblYearData.Text = LblYearData.Text.Replace("February", "Feb");
            }

            if (LblYearData.Text.Contains("March"))
            {
                LblYearData.Text = LblYearData.Text.Replace("March", "Mar");
            }

            if (LblYearData.Text.Contains("April"))
            {
                LblYearData.Text = LblYearData.Text.Replace("April", "Apr");
            }

            if (LblYearData.Text.Contains("May"))
            {
                LblYearData.Text = LblYearData.Text.Replace("May", "May");
            }

            if (LblYearData.Text.Contains("June"))
            {
                LblYearData.Text = LblYearData.Text.Replace("June", "Jun");
            }

            if (LblYearData.Text.Contains("July"))
            {
                LblYearData.Text = LblYearData.Text.Replace("July", "Jul");
            }

            if (LblYearData.Text.Contains("August"))
            {
                LblYearData.Text = LblYearData.Text.Replace("August", "Aug");
            }

            if (LblYearData.Text.Contains("September"))
            {
                LblYearData.Text = LblYearData.Text.Replace("September", "Sep");
            }

            if (LblYearData.Text.Contains("October"))
            {
                LblYearData.Text = LblYearData.Text.Replace("October", "Oct");
            }

            if (LblYearData.Text.Contains("November"))
            {
                LblYearData.Text = LblYearData.Text.Replace("November", "Nov");
            }

            if (LblYearData.Text.Contains("December"))
            {
                LblYearData.Text = LblYearData.Text.Replace("December", "Dec");
            }
        }
        else
        {
            // An empty cache entry clears only the value label. The caption label is left
            // unchanged.
            LblYearData.Text = string.Empty;
        }

    }

    #endregion This region is to load the Year and Fiter according the Year Cache

    #region This function is for displaying the details in page of displaying the sanction status to user

    /// <summary>
    /// Loads the permission for the Permission_Id query value and fills the read-only labels. It
    /// then checks the radio button that matches the stored Permission_Status. Row 0 is read
    /// without a count check, so the id must exist.
    /// </summary>
    private void SanctionViewDetails()
    {
        DataSet ds = new DataSet();
        ds = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        Permission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);
        dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
        string LastName = ""; ;
        // Only the last name is checked for null. The name label becomes the first name, a space,
        // and the last name or an empty string.
        if (dtSanctionView.Rows[0]["Employee_LastName"] != DBNull.Value)
        {
            LastName = dtSanctionView.Rows[0]["Employee_LastName"].ToString();
        }
        lblempid.Text = dtSanctionView.Rows[0]["Employee_code_id"].ToString();
        lbl_EmployeeName.Text = dtSanctionView.Rows[0]["Employee_FirstName"].ToString() + " " + LastName;
        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
        lblPermissionDate.Text = (Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"])).ToString(Session["MDateFormat"].ToString());
        // The FromTime value is turned into text and split on spaces. The first part (date) and
        // second part (time) are joined again and parsed, then written with MDateFormat and
        // MTimeFormat. The text must have at least two space-separated parts.
        string[] strCreatedDateTime = dtSanctionView.Rows[0]["Permission_FromTime"].ToString().Split(" ".ToCharArray());
        string strBackToBackFormat = strCreatedDateTime[0].ToString() + " " + strCreatedDateTime[1].ToString();
        lblPermissionFromTime.Text = Convert.ToDateTime(strCreatedDateTime[0]).ToString(Session["MDateFormat"].ToString()) + " "
                                          + DateTime.Parse(strBackToBackFormat)
                                          .ToString(Session["MTimeFormat"].ToString());
        string[] strCreatedDateTimeTo = dtSanctionView.Rows[0]["Permission_ToTime"].ToString().Split(" ".ToCharArray());


        string strBackToBackFormatTo = strCreatedDateTimeTo[0].ToString() + " " + strCreatedDateTimeTo[1].ToString();

        lblPermissionToTime.Text = Convert.ToDateTime(strCreatedDateTimeTo[0]).ToString(Session["MDateFormat"].ToString()) + " "
                                         + DateTime.Parse(strBackToBackFormatTo)
                                         .ToString(Session["MTimeFormat"].ToString());

        // The labels now hold text in the MDateFormat + MTimeFormat layout. btn_Save_Click
        // converts these same label texts back with DateTimeConvertion to work out the hours, so
        // the formats in Session must not change between the two requests.
        this.ViewState["vPermissionFromTime"] = lblPermissionFromTime.Text;
        this.ViewState["vPermissionToTime"] = lblPermissionToTime.Text;

        lblReason.Text = dtSanctionView.Rows[0]["Permission_Reason"].ToString();

        ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Permission_Status"].ToString();

        // Pending, Forwarded and Approved map directly to their radio buttons. For Rejected, the
        // checked button comes from the Status query value instead. The role and date checks below
        // decide whether the decision can still be changed, and Remarks becomes read-only.
        if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Pending")
        {
            rbPending.Checked = true;
        }
        else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Forwarded")
        {
            rbForwarded.Checked = true;
        }
        else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Rejected")
        {
            if (Status == "Approved")
                rbApproved.Checked = true;
            else if (Status == "Forwarded")
                rbForwarded.Checked = true;
            else if (Status == "Pending")
                rbPending.Checked = true;
            else if (Status == "Rejected")
                rbRejected.Checked = true;


            // Each role is checked against today's date at midnight. An approver may act only when
            // Permission_Date is today or later, and otherwise Save is disabled. For example, a
            // permission dated yesterday, opened by its reporting-to person, leaves Save disabled.
            // One dated today enables Forward and disables Pending for that person.
            ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(PermissionApplication_Id);
            if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
            {
                if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]) && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                {

                    string date = System.DateTime.Now.ToShortDateString();
                    if (Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]) >= Convert.ToDateTime(date))
                    {
                        if (Status == "Approved")
                            rbApproved.Checked = true;
                        else if (Status == "Forwarded")
                            rbForwarded.Checked = true;
                        else if (Status == "Pending")
                            rbPending.Checked = true;
                        else if (Status == "Rejected")
                            rbRejected.Checked = true;

                        rbApproved.Enabled = true;
                    }
                    else
                    {
                        btn_Save.Enabled = false;
                        btn_Save.OnClientClick = null;
                    }
                }
                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                {
                    string date = System.DateTime.Now.ToShortDateString();
                    if (Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]) >= Convert.ToDateTime(date))
                    {
                        rbForwarded.Enabled = true;
                        rbPending.Enabled = false;

                    }
                    else
                    {
                        btn_Save.Enabled = false;
                        btn_Save.OnClientClick = null;
                    }
                }
                else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                {
                    string date = System.DateTime.Now.ToShortDateString();
                    if (Convert.ToDateTime(dtSanctionView.Rows[0]["Permission_Date"]) >= Convert.ToDateTime(date))
                    {
                        rbApproved.Enabled = true;
                        rbPending.Enabled = true;
                        if (Status == "Approved")
                            rbApproved.Checked = true;
                        else if (Status == "Forwarded")
                            rbForwarded.Checked = true;
                        else if (Status == "Pending")
                            rbPending.Checked = true;
                        else if (Status == "Rejected")
                            rbRejected.Checked = true;
                    }
                    else
                    {
                        btn_Save.Enabled = false;
                        btn_Save.OnClientClick = null;
                    }
                }
            }

            txtRemarks.ReadOnly = true;
        }
        else if (dtSanctionView.Rows[0]["Permission_Status"].ToString() == "Approved")
        {
            rbApproved.Checked = true;
        }

    }

    #endregion

    #region This function is for calculating the Number of Hours Requested for Permission

    /// <summary>
    /// Calculating the Number of Hours Requested for Permission
    /// </summary>
    /// <param name="startTime">Permission From Time</param>
    /// <param name="EndTime">Permission To Time</param>
    /// <returns></returns>
    public string CalculateNumberOfHoursApplied(string startTime, string EndTime)
    {

        // Parses both texts with the current culture, subtracts them, and cuts the TimeSpan text
        // at its last colon to drop the seconds. For example, 09:15 to 11:45 gives 02:30:00,
        // returned as 02:30. A span of one day or more prints as d.hh:mm:ss, giving 1.02:30. An
        // end before the start gives a leading minus, as in -02:30.
        System.TimeSpan ts = new System.TimeSpan();

        //Assigning Start Date and Time
        DateTime dtStart = System.DateTime.Parse(startTime);

        //Assigning End Date and Time
        DateTime dtEnd = System.DateTime.Parse(EndTime);

        //Calculating the time and getting the time calculated in the returning datatype
        ts = dtEnd.Subtract(dtStart);

        //Assigning the time to string to string manupulations
        string TotalHoursApplied = ts.ToString();
        int LastIndex = TotalHoursApplied.LastIndexOf(':');
        string TimeNeeded = TotalHoursApplied.Remove(LastIndex);
        return TimeNeeded;
    }

    #endregion

    #region This function is for the sending mail to applicant by the sanction authority

    /// <summary>
    /// function for the sending mail to applicant by the sanction authority
    /// </summary>
    /// <param name="EmployeeEamilId">Employee Email ID</param>
    /// <param name="strEmailIdReportingTo">Reporting To Email Id</param>
    /// <param name="strEmailIdSanctionAuthority">Sanction Authority Email Id</param>
    /// <param name="Status">Status</param>
    /// <param name="Remarks">Remarks</param>
    /// <param name="EmployeeCodeId">Employee Code ID</param>
    /// <param name="TotalHours">Total Hours Applied</param>
    /// <param name="levelName">Level Name</param>

    private void SendMailToApplicant(string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string Status, string Remarks, string EmployeeCodeId, string TotalHours, string levelName)
    {
        // Builds and sends the status email. The body is an HTML template fetched by event name,
        // with its <<...>> placeholders replaced by localised captions and values. Recipients
        // depend on the new status and on who is logged in. Any exception is caught, such as a
        // missing template row or a bad address. The message is then recorded through
        // InsertLeaveApplicationDetailsInEmailTrigger and checkEmail is set false.
        MailMessage mailMsg = new MailMessage();
        SmtpClient sc = new SmtpClient();

        //This is used to set the ContentType to plain/ HTML to set the content in the message body
        ContentType MailContent = new ContentType("text/plain");
        ContentType MailContentHTML = new ContentType("text/html");

        //This declaration is to set the body content as HTML format
        AlternateView view1 = null;
        AlternateView view2 = null;

        //This string variable is to the HTML body content
        string strHTMLBody;

        //This is to get the Email Body Content from database
        DataTable dtTable = new DataTable();
        string strLoginEmailId = string.Empty;
        try
        {
            string eventName = "Permission Application Sanction By Reporting to Person";

            // Template row 0 must exist; without it, the catch block runs before any recipients
            // are added.
            dtTable = objLeaveApplicationEventData.GetEmailScripts(eventName);
            strHTMLBody = dtTable.Rows[0]["ScriptText"].ToString();


            // The sender is the login email when Session has one, otherwise the FromId app
            // setting. strLoginEmailId keeps the same value for the record written in the catch
            // block.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                mailMsg.From = new MailAddress(Session["loginEmailId"].ToString());
                strLoginEmailId = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                mailMsg.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                strLoginEmailId = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // Forwarded mail goes To the sanction authority, with the applicant in CC when the
            // applicant has an address.
            if (Status == "Forwarded")
            {
                if (strEmailIdSanctionAuthority != string.Empty)
                {
                    mailMsg.To.Add(new MailAddress(strEmailIdSanctionAuthority));
                }

                if (EmployeeEamilId != string.Empty)
                {
                    mailMsg.CC.Add(new MailAddress(EmployeeEamilId));
                }
            }
            // For other statuses the applicant is addressed. When the authority and reporting-to
            // addresses differ, the sender's address decides. A sender who is the authority mails
            // the applicant and copies the reporting-to person. A sender who is the reporting-to
            // person mails only the applicant. When the two addresses are equal, or there is no
            // login email, the applicant alone is addressed.
            if (Session["loginEmailId"] != null && Session["loginEmailId"].ToString() != string.Empty)
            {
                if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                {
                    if (Status != "Forwarded")
                    {
                        if (Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                mailMsg.To.Add(new MailAddress(EmployeeEamilId));
                            }
                            if (strEmailIdReportingTo != string.Empty)
                            {
                                mailMsg.CC.Add(new MailAddress(strEmailIdReportingTo));
                            }
                        }
                        if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                        {
                            if (EmployeeEamilId != string.Empty)
                            {
                                mailMsg.To.Add(new MailAddress(EmployeeEamilId));
                            }
                        }
                    }
                }
                else
                {
                    if (Status != "Forwarded")
                    {
                        if (EmployeeEamilId != string.Empty)
                        {
                            mailMsg.To.Add(new MailAddress(EmployeeEamilId));
                        }
                    }
                }
            }
            else
            {
                if (Status != "Forwarded")
                {
                    if (EmployeeEamilId != string.Empty)
                    {
                        mailMsg.To.Add(new MailAddress(EmployeeEamilId));
                    }
                }
            }


            // strStatusCode keeps the status code for the link logic below. Status itself is
            // replaced by its localised caption for the subject and body.
            string strStatusCode = Status;
            if (Status == "Approved")
            {
                Status = rm.GetString("btn_Approved", ci);
            }
            else if (Status == "Forwarded")
            {
                Status = rm.GetString("btn_Forwarded", ci);
            }
            else if (Status == "Pending")
            {
                Status = rm.GetString("btn_Pending", ci);
            }
            else if (Status == "Rejected")
            {
                Status = rm.GetString("btn_Reject", ci);
            }


            // LevelId is copied into Session when empty and is then carried into the approval link
            // built below.
            if (Convert.ToString(Session["LevelId"]) == string.Empty)
                Session["LevelId"] = Request.QueryString["LevelId"].ToString();

            Permission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);


            //This is to set the subject for the Email
            mailMsg.Subject = rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate.Text + " | " + Employee_Code_Id + " - " + EmployeeName + " | " + levelName + " - " + Status;

            //This is to replace the content in the Email Body
            mailMsg.Body = strHTMLBody.Replace("<<lblPermissionSanction>>", rm.GetString("email_PermissionForm", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<EmployeeId>>", EmployeeCodeId);
            mailMsg.Body = mailMsg.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<EmployeeName>>", lbl_EmployeeName.Text);
            mailMsg.Body = mailMsg.Body.Replace("<<lblPermissionDate>>", rm.GetString("Permission_PermissionDate", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<PermissionDate>>", lblPermissionDate.Text);
            mailMsg.Body = mailMsg.Body.Replace("<<lblNumberOfHoursApplied>>", rm.GetString("email_NumberOfHoursApplied", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<NumberOfHoursApplied>>", TotalHours);
            mailMsg.Body = mailMsg.Body.Replace("<<lblPermission>>", rm.GetString("Dash_Permission", ci));


            mailMsg.Body = mailMsg.Body.Replace("<<lblFromTime>>", rm.GetString("email_FromDate", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<FromTime>>", lblPermissionFromTime.Text);
            mailMsg.Body = mailMsg.Body.Replace("<<lblToTime>>", rm.GetString("email_ToDate", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<ToTime>>", lblPermissionToTime.Text);



            mailMsg.Body = mailMsg.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<Status>>", Status);
            mailMsg.Body = mailMsg.Body.Replace("<<lblReason>>", rm.GetString("email_Reason", ci));
            mailMsg.Body = mailMsg.Body.Replace("<<Reason>>", lblReason.Text);
            mailMsg.Body = mailMsg.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            // Remarks here is the method parameter, the raw remarks text, not the field that has
            // its quotes doubled.
            mailMsg.Body = mailMsg.Body.Replace("<<Remarks>>", Remarks);

            // Only Forwarded and Pending mails keep an approval link. It is built from
            // HostServerURL with Permission_Id, LevelId, the status code and
            // ApprovalType=Permission. For other statuses the exact anchor text below is removed,
            // which only works if the template holds it character for character.
            if ((strStatusCode == "Forwarded" || strStatusCode == "Pending"))
            {
                mailMsg.Body = mailMsg.Body.Replace("<<LinkData>>", Session["HostServerURL"] + "?Permission_Id=" + Convert.ToString(Permission_Id) + "&LevelId=" + Session["LevelId"] + "&Status=" + strStatusCode + "&ApprovalType=Permission");
            }
            else
            {
                strHTMLBody = "<a href=<<LinkData>>><font face=\"Arial\" size=\"2\">Click here for approval</font>";
                mailMsg.Body = mailMsg.Body.Replace(strHTMLBody, string.Empty);
            }

            // A failure while sending also ends up in the catch block, so the message is recorded
            // instead.
            objClassCommon.SendMail(mailMsg);

        }
        catch
        {
            // The record stores the sender, the applicant and reporting-to addresses, a subject
            // with the localised status, and whatever body has been built so far.
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger
                (Permission_Id,
                    strLoginEmailId,
                    EmployeeEamilId,
                    strEmailIdReportingTo,
                    rm.GetString("email_YourPermissionApplicationFor", ci) + " - " + lblPermissionDate.Text
                    + " | " + Status, mailMsg.Body.ToString(), "", "PermissionSanction");

            checkEmail = false;
        }
    }
    #endregion

    #region This function is for loading the strings in respective controls from the resource files

    /// <summary>
    /// Sets every static caption from resources on each request. The Save and Back texts are padded
    /// on the left with two non-breaking spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_PermissionSanction_PermissionSanction", ci);
        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_Permissiondate.Text = rm.GetString("Permission_PermissionDate", ci);
        lbl_PermissionFromTime.Text = rm.GetString("PermissionSanction_PermissionFromTime", ci);
        lbl_PermissionToTime.Text = rm.GetString("PermissionSanction_PermissionToTime", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);

        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        lbl_empid.Text = rm.GetString("email_EmployeeId", ci);

        rbApproved.Text = rm.GetString("btn_Approved", ci);
        rbForwarded.Text = rm.GetString("btn_Forwarded", ci);
        rbPending.Text = rm.GetString("btn_Pending", ci);
        rbRejected.Text = rm.GetString("btn_Reject", ci);

        lblLoading.Text = rm.GetString("ProgressBarText", ci);



    }

    #endregion

    #region This sub is for check the user account for the page to viwe and to modify
    /// <summary>
    /// This page help us to decide whether user account has privilages to view page
    ///check privillages
    ///if user has no priviledges redirecting  to the usermessae page.
    /// </summary>
    private void UserRights()
    {

        // Asks checkRights for view rights on page 248 for the session user group. An empty result
        // means no rights. The menu is then built into Session if none is stored yet, and the user
        // is redirected to TransactionLandingPage.aspx.
        DataSet ds = new DataSet();

        Cls_CheckUser chkobj = new Cls_CheckUser();

        ds = chkobj.checkRights(Convert.ToInt32(248),
                                Convert.ToInt32(Session["userGroup_Id"]),
                                "viewPrv");

        //This is to check if the page exists in the selected provider
        if (ds.Tables[0].Rows.Count == 0)//for the page not in the selected provider
        {
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                LoadYear();
                GenerateMenu();
                loadMenu();
            }
            objClassCommon.menu("PermissionTransaction", "25");
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }
    #endregion This sub is for check the user account for the page to viwe and to modify

    #region  ControlCreation
    /// <summary>
    /// This sub is creation of content in the controls programatically
    /// </summary>
    private void ControlCreation()
    {
        // Rebuilds the conversation for the Permission_Id query value. Each comment becomes one
        // table row with a formatted timestamp, the commenter's name and the comment text. The
        // same values go into dt, which buildPage turns into a standalone HTML document stored in
        // strHtml. Label ids carry a running counter so each label is unique inside the div.
        DataTable dt = new DataTable();
        dt.TableName = "dtReplyResend";
        DataColumn dc1 = new DataColumn("Date");
        DataColumn dc2 = new DataColumn("Comments By");
        DataColumn dc3 = new DataColumn("Comments");


        dt.Columns.Add(dc1);
        dt.Columns.Add(dc2);
        dt.Columns.Add(dc3);


        // The div is cleared first, so a second call in the same request does not add a second
        // table.
        divLeaveConversation.Controls.Clear();
        DataRow dr;

        DataSet dsLeaveConversation = new DataSet();
        //To display Permission Application Conversation
        dsLeaveConversation = objPermissionEventData.GetPermissionConversation(Convert.ToInt32(Request.QueryString["Permission_Id"]));
        // Tables[0] is read right after the null check, so a returned dataset must contain at
        // least one table.
        if ((dsLeaveConversation != null) && (dsLeaveConversation.Tables[0].Rows.Count > 0))
        {
            Table table = new Table();
            table.BorderWidth = 1;
            table.CellPadding = 5;
            table.CellSpacing = 0;
            table.CssClass = "table das-table1";
            table.Attributes.Add("border", "1");


            TableHeaderRow headerRow = new TableHeaderRow();
            headerRow.CssClass = "empheader";
            TableHeaderCell headerCell1 = new TableHeaderCell();
            headerCell1.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            headerCell1.HorizontalAlign = HorizontalAlign.Left;

            headerRow.Cells.Add(headerCell1);

            TableHeaderCell headerCell2 = new TableHeaderCell();
            headerCell2.Text = rm.GetString("leaveConversationHeading1", ci);
            headerCell2.HorizontalAlign = HorizontalAlign.Left;

            headerRow.Cells.Add(headerCell2);

            TableHeaderCell headerCell3 = new TableHeaderCell();
            headerCell3.Text = rm.GetString("leaveConversationHeading2", ci);
            headerCell3.HorizontalAlign = HorizontalAlign.Left;

            headerRow.Cells.Add(headerCell3);


            table.Rows.Add(headerRow);

            if (dsLeaveConversation.Tables[0].Rows.Count > 0)
            {
                int count = 0;
                foreach (DataRow row in dsLeaveConversation.Tables[0].Rows)
                {
                    dr = dt.NewRow();
                    TableRow tableRow = new TableRow();

                    TableCell tableCell1 = new TableCell();
                    Label lblLeaveConversationRepliedOn = new Label();
                    tableCell1.BorderWidth = 1;
                    tableCell1.Width = 200;
                    tableCell1.BorderColor = Color.White;

                    lblLeaveConversationRepliedOn.ID = "lblLeaveConversationRepliedOn" + count;

                    // Timestamps are shown as MDateFormat text, a space, and MTimeFormat text. The
                    // same string goes into the Date column of dt.
                    lblLeaveConversationRepliedOn.Text = Convert.ToDateTime(row["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(row["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                    dr["Date"] = Convert.ToDateTime(row["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(row["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                    tableCell1.Controls.Add(lblLeaveConversationRepliedOn);
                    tableRow.Cells.Add(tableCell1);

                    TableCell tableCell2 = new TableCell();
                    Label lblLeaveConversationCommentsBy = new Label();
                    tableCell2.Width = 200;
                    lblLeaveConversationCommentsBy.ID = "lblLeaveConversationCommentsBy" + count;

                    // The name is looked up once for the label and again for dt, so each comment
                    // costs two GetEmployeeName calls.
                    lblLeaveConversationCommentsBy.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(row["Emp_Id"].ToString()));
                    dr["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(row["Emp_Id"].ToString()));
                    tableCell2.Controls.Add(lblLeaveConversationCommentsBy);
                    tableRow.Cells.Add(tableCell2);

                    TableCell tableCell3 = new TableCell();
                    Label lblLeaveConversationComments = new Label();
                    lblLeaveConversationComments.ID = "lblLeaveConversationComments" + count;
                    // The label text is HTML-encoded before display, while dt gets the comment as
                    // read.
                    lblLeaveConversationComments.Text = HttpUtility.HtmlEncode(row["Comments"].ToString());
                    dr["Comments"] = row["Comments"].ToString();
                    tableCell3.Controls.Add(lblLeaveConversationComments);
                    tableRow.Cells.Add(tableCell3);

                    table.Rows.Add(tableRow);
                    count++;

                    dt.Rows.Add(dr);
                }
            }



            divLeaveConversation.Controls.Add(table);
        }

        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            // buildPage is always given the fixed title Test.
            strHtml = buildPage("Test", dt);
        }
    }
    #endregion

    #region buildPage
    /// <summary>
    /// This function builds the page
    /// </summary>
    /// <param name="strPageTitle"></param>
    /// <returns></returns>
    public string buildPage(string strPageTitle, DataTable myDT)
    {
        // Writes a complete HTML document with inline styles. A dark header row holds the column
        // names, followed by one row per data row. Even and odd rows both start with a plain tr
        // tag. The third column (c == 2) gets 60% width. Cell values are added as they are.
        StringBuilder strBuild = new StringBuilder();

        strBuild.Append("<html>");
        strBuild.Append("<head>");
        strBuild.Append("<title>");
        strBuild.Append(strPageTitle);
        strBuild.Append("</title>");
        strBuild.Append("<style type='text/css'>");
        strBuild.Append(".Header {color: #FFFFFF; font-family: Arial;font-size: x-small;font-weight: bold;}");
        strBuild.Append(".rows {font-family: Arial; font-size: x-small;background-color:#FFE3B9}");
        strBuild.Append(".rowsNew {font-family: Arial; font-size: x-small;background-color:#FFEED5}");
        strBuild.Append("</style>");
        strBuild.Append("</head>");
        strBuild.Append("<body>");
        strBuild.Append("<table border='1' cellpadding='2' style='border-collapse: collapse' bordercolor='#666666' width='700'>");

        strBuild.Append("  <tr bgcolor='#003466'>");

        foreach (DataColumn dc in myDT.Columns)
        {
            strBuild.Append("<td><span class='Header'>" + dc.ColumnName.ToString() + "</span></td>");
        }

        strBuild.Append("  </tr>");

        int c;
        int r = 0;

        foreach (DataRow dr in myDT.Rows)
        {
            c = 0;

            if ((r % 2) == 0)
            {
                strBuild.Append("  <tr>");
            }
            else
            {
                strBuild.Append("  <tr>");
            }

            foreach (DataColumn dc in myDT.Columns)
            {
                if (c == 2)
                {
                    strBuild.Append("<td width='60%'><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                }
                else
                {
                    strBuild.Append("<td><font face='Arial' size='2'>" + dr[dc.ColumnName].ToString() + "</font></td>");
                }

                c++;
            }

            strBuild.Append("  </tr>");

            r++;
        }

        strBuild.Append("</table>");
        strBuild.Append("</body>");
        strBuild.Append("</html>");

        return strBuild.ToString();
    }
    #endregion

    #region "Save Button activity"
    /// <summary>
    /// On Save Button click, the page is checked for it's validation of user rights
    /// to update the page.If the validation is fails, the page shows the
    /// message of unsucessful update stating about the disability of rights
    ///for update to the user. If the user has rights to update the page the page
    /// is updated and displays the successfull update message.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {

        #region for Back Ref

        // When a LevelId query value exists, missing filter keys in Session get starting values.
        // LevelId comes from the query, PermissionSanctionStatus becomes All, and the others
        // become empty strings. Keys that already have values are left unchanged.
        string strId = Request.QueryString["LevelId"];
        if ((Convert.ToString(Request.QueryString["LevelId"]) == string.Empty) || (Convert.ToString(Request.QueryString["LevelId"]) == null))
        { }
        else
        {
            if (Convert.ToString(Session["LevelId"]) == string.Empty)
                Session["LevelId"] = Request.QueryString["LevelId"].ToString();
            if (Convert.ToString(Session["PermissionFrom_Date"]) == string.Empty)
                Session["PermissionFrom_Date"] = "";
            if (Convert.ToString(Session["To_Date"]) == string.Empty)
                Session["To_Date"] = "";
            if (Convert.ToString(Session["PermissionSanctionStatus"]) == string.Empty)
                Session["PermissionSanctionStatus"] = "All";
            if (Convert.ToString(Session["strSwipeCardNo"]) == string.Empty)
                Session["strSwipeCardNo"] = "";
            if (Convert.ToString(Session["strEmployeeName"]) == string.Empty)
                Session["strEmployeeName"] = "";
            if (Convert.ToString(Session["strEmployeeCodeId"]) == string.Empty)
                Session["strEmployeeCodeId"] = "";

        }
        #endregion for Back Ref
        // The record and the approver pair are read again from the database at save time.
        // blnIsApprover checks the row count before reading row 0. Saving goes ahead only for
        // SuperAdmin, for users whose HasSpecialRights is the text True, or for this application's
        // reporting-to person or sanction authority. For anyone else the click does nothing.
        Permission_Id = Convert.ToInt32(Request.QueryString["Permission_Id"]);
        dtSanctionView = objPermissionEventData.GetPermissionByPermissionId(Permission_Id);
        ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthorityForPermission(Permission_Id);
        bool blnIsApprover = ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count > 0
            && (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])
                || Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]));

        if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True" || blnIsApprover)
        {
            if (dtSanctionView.Rows.Count > 0)
            {
                // These fields are read later by SendMailToApplicant and the SMS block. A DBNull
                // column leaves its field at the default: null for strings, 0 for Employee_Id.
                if (dtSanctionView.Rows[0]["EmailId"] != DBNull.Value)
                {
                    EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
                }
                if (dtSanctionView.Rows[0]["Employee_Id"] != DBNull.Value)
                {
                    Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
                }
                if (dtSanctionView.Rows[0]["Employee_Code_Id"] != DBNull.Value)
                {
                    Employee_Code_Id = dtSanctionView.Rows[0]["Employee_Code_Id"].ToString();
                }
                if (dtSanctionView.Rows[0]["Employee_FirstName"] != DBNull.Value)
                {
                    EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
                }
                if (dtSanctionView.Rows[0]["name"] != DBNull.Value)
                {
                 
                    strlevelName = dtSanctionView.Rows[0]["name"].ToString();
                }

                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                gstrTimeFormat = Convert.ToString(Session["MTimeFormat"]);
                string strBackToBackFormat = "";

                // Both label texts are converted from MDateFormat + MTimeFormat with the B
                // argument, then parsed by CalculateNumberOfHoursApplied. The resulting hours text
                // is used in both the email and the SMS.
                strBackToBackFormat = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionFromTime.Text, "B");
                string TimeTo = objClassCommon.DateTimeConvertion(gstrDateFormat + " " + gstrTimeFormat, lblPermissionToTime.Text, "B");



                string NumberOfhoursPermission;
                NumberOfhoursPermission = "";
                NumberOfhoursPermission = CalculateNumberOfHoursApplied(strBackToBackFormat, TimeTo);

                // The checked radio button decides Status. With none checked, the Msg_ChooseOption
                // alert is shown and nothing is saved.
                if (rbApproved.Checked == true)
                {
                    Status = "Approved";
                }
                else if (rbForwarded.Checked == true)
                {
                    Status = "Forwarded";
                }
                else if (rbPending.Checked == true)
                {
                    Status = "Pending";
                }
                else if (rbRejected.Checked == true)
                {
                    Status = "Rejected";
                }
                else
                {
                    Status = string.Empty;
                }

                if (Status == "")
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ChooseOption", ci) + "');", true);
                    return;

                }

                if (rbApproved.Checked == true)
                    Status = "Approved";
                else if (rbForwarded.Checked == true)
                    Status = "Forwarded";
                else if (rbPending.Checked == true)
                    Status = "Pending";
                else if (rbRejected.Checked == true)
                    Status = "Rejected";
                else
                    Status = string.Empty;

                if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
                {

                    if (Request.QueryString["Status"] == Status)
                    {
                        System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SelectAnyOtherOption", ci) + "');", true);
                        return;
                    }
                }

                // Saving the same status the list page passed in is refused for everyone. For
                // example, an application opened with Status=Pending and saved with Pending still
                // checked shows Alert_SelectAnyOtherOption and returns without writing.
                if (Request.QueryString["Status"] == Status)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_SelectAnyOtherOption", ci) + "');", true);
                    return;
                }

                // Single quotes in the remarks are doubled before they are stored. The email gets
                // txtRemarks.Text as typed.
                Remarks = txtRemarks.Text.Trim().Replace("'", "''");
                try
                {
                    // The conversation entry is written first, then the permission status. The
                    // signed-in EmpAutoId is passed both as the commenter and as the updater.
                    objPermissionEventData.UpdatePermissionApplicationConversation
                        (Permission_Id,
                            Status,
                            Convert.ToInt32(Session["EmpAutoId"]),
                            Remarks,
                            Convert.ToInt32(Session["EmpAutoId"]));

                    objPermissionEventData.UpdatePermissionSanction
                        (Permission_Id,
                            Status,
                            Remarks,
                            Convert.ToInt32(Session["EmpAutoId"]));

                    cls_Common obj = new cls_Common();
                    // The permission date label is converted from MDateFormat and passed as both
                    // the start and the end of the range to UpdateProcessedDataFlag, with 0 as the
                    // last argument.
                    string PermDate = obj.DateConvertion(gstrDateFormat, lblPermissionDate.Text);
                    objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, PermDate, PermDate, 0);

                    // Sanction authority and reporting-to addresses are looked up by the
                    // applicant's Employee_Id. A missing, null or empty value leaves the address
                    // unset.
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                    {
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                        {
                            if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != "")
                            {
                                strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                            }

                        }
                    }

                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
                    string strEmailIdReportingTo = string.Empty;
                    if (dsEmailIdOfReportingTo.Tables[0].Rows.Count > 0)
                    {
                        if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                        {
                            if (dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strEmailIdReportingTo = dsEmailIdOfReportingTo.Tables[0].Rows[0]["EmailId"].ToString();
                            }
                        }
                    }
                    // Email goes out before SMS. An email failure does not stop the SMS step; it
                    // only changes the final alert through checkEmail.
                    SendMailToApplicant(EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, Status, txtRemarks.Text, Employee_Code_Id, NumberOfhoursPermission, strlevelName);

                    #region


                    // SMS runs only when CheckPageExistsInLicense(244) returns a positive value.
                    // The new status picks the event name, and that event's template must exist
                    // and be active. The gateway URL and keys are then read. GetReceiversDetails
                    // returns the message text in table 0 and the receivers in table 1.
                    string URL, MessageKey, DestinationKey;
                    bool Receivers = false;
                    string MobileNumber = string.Empty, EmpFirstname = string.Empty, Apply_Date = string.Empty;

                    string eventName = string.Empty;

                    try
                    {
                        int intOutput = 0;
                        intOutput = objClassCommon.CheckPageExistsInLicense(244);
                        if (intOutput > 0)
                        {
                            DataSet ds = new DataSet();
                            DataSet dsTemplate = new DataSet();

                            Boolean IsActiveFlag = false;

                            URL = string.Empty;
                            MessageKey = string.Empty;
                            DestinationKey = string.Empty;
                            MobileNumber = string.Empty;
                            EmpFirstname = string.Empty;
                            Apply_Date = string.Empty;
                            eventName = string.Empty;
                            // Set true when the applicant's code is among the receivers who were
                            // texted, so the separate applicant message below is not sent twice.
                            Boolean checkSMS = false;

                            if (Status == "Pending")
                            {
                                eventName = "Permission Application - Apply";
                            }
                            else if (Status == "Forwarded")
                            {
                                eventName = "Permission Application - Forward";
                            }
                            else if (Status == "Approved")
                            {
                                eventName = "Permission Application - Approved";
                            }
                            else if (Status == "Rejected")
                            {
                                eventName = "Permission Application - Rejected";
                            }

                            dsTemplate = objsms.GetTemplateStauts(eventName);
                            if (dsTemplate.Tables.Count > 0)
                            {
                                // A Status column of true on the template row is what lets the SMS
                                // be sent.
                                if (dsTemplate.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["Status"]))
                                {
                                    ds = objsms.SelectGatewayDetails();
                                    if (ds.Tables.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows.Count > 0)
                                        {
                                            if (ds.Tables[0].Rows[0]["ServiceUrl"] != null)
                                            {
                                                URL = Convert.ToString(ds.Tables[0].Rows[0]["ServiceUrl"]);
                                            }
                                            if (ds.Tables[0].Rows[0]["DestinationKey"] != null)
                                            {
                                                DestinationKey = Convert.ToString(ds.Tables[0].Rows[0]["DestinationKey"]);
                                            }
                                            if (ds.Tables[0].Rows[0]["MessageKey"] != null)
                                            {
                                                MessageKey = Convert.ToString(ds.Tables[0].Rows[0]["MessageKey"]);
                                            }

                                            if (dsTemplate.Tables[0].Rows[0]["ToEmployee"] != null)
                                            {
                                                // ToEmployee decides whether the applicant also
                                                // receives the SMS. Only then is the applicant's
                                                // mobile number read.
                                                Receivers = Convert.ToBoolean(dsTemplate.Tables[0].Rows[0]["ToEmployee"]);
                                            }
                                            if (Receivers)
                                            {
                                                if (dtSanctionView.Rows.Count > 0)
                                                {
                                                    if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                                    {
                                                        MobileNumber = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                    }
                                                }
                                            }
                                            if (dtSanctionView.Rows.Count > 0)
                                            {
                                                if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                                {
                                                    EmpFirstname = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                                }
                                            }
                                            DataSet dsSMS = new DataSet();
                                            // The message values are the employee code, the first
                                            // name, the from and to label texts joined by " To ",
                                            // an empty string and the hours applied.
                                            dsSMS = objsms.GetReceiversDetails(eventName, Employee_Code_Id, EmpFirstname, Convert.ToString(lblPermissionFromTime.Text) + " To " + Convert.ToString(lblPermissionToTime.Text), "", Convert.ToString(NumberOfhoursPermission));
                                            if (dsSMS.Tables.Count > 0)
                                            {
                                                // Tables[1] and row 0 of Tables[0] are read after
                                                // only checking Tables.Count, so the result must
                                                // contain both tables and a message row. A receiver
                                                // without a mobile number is logged instead of being
                                                // texted.
                                                if (dsSMS.Tables[1].Rows.Count > 0)
                                                {
                                                    foreach (DataRow dr in dsSMS.Tables[1].Rows)
                                                    {
                                                        if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                        {

                                                            blnCheckSMS = objsms.SendSMSNotifications(URL, DestinationKey, MessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsSMS.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), Employee_Code_Id, eventName, Convert.ToString(dr["SwipeCardNo"]));

                                                            if (Receivers)
                                                            {
                                                                if (Convert.ToString(dr["SwipeCardNo"]) == Employee_Code_Id)
                                                                {
                                                                    checkSMS = true;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {


                                                            objsms.InsertLogDetails(eventName, Convert.ToString(dr["SwipeCardNo"]), Employee_Code_Id, false, Convert.ToString(dsSMS.Tables[0].Rows[0]["Message"])
                                                                , "Mobile Number is not configured in employee master");

                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    objsms.InsertLogDetails(eventName, "", Employee_Code_Id, false, Convert.ToString(dsSMS.Tables[0].Rows[0]["Message"])
                                                                , "Receivers are not having the configured usergroup");
                                                }
                                                if (Receivers)
                                                {

                                                    // Suppose ToEmployee is true and the applicant's
                                                    // code is not among the texted receivers. Then one
                                                    // extra SMS goes to the applicant's own number, or a
                                                    // log entry is written when no number is on record.
                                                    if (MobileNumber != string.Empty && !checkSMS)
                                                    {


                                                        blnCheckSMS = objsms.SendSMSNotifications(URL, DestinationKey, MessageKey, EmpFirstname, Convert.ToString(dsSMS.Tables[0].Rows[0]["Message"]), Convert.ToString(MobileNumber), Employee_Code_Id, eventName, Convert.ToString(Employee_Code_Id));

                                                    }
                                                    else if (MobileNumber == string.Empty && !checkSMS)
                                                    {
                                                        objsms.InsertLogDetails(eventName, Convert.ToString(Employee_Code_Id), Employee_Code_Id, false, Convert.ToString(dsSMS.Tables[0].Rows[0]["Message"])
                                                                    , "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }


                                        }
                                    }
                                }
                            }

                        }




                    }
                    catch (Exception exp)
                    {
                        throw exp;
                    }
                    #endregion



                    // Both outcomes go back to the permission sanctions list through
                    // location.replace, which replaces this page in the browser history. They
                    // differ only in the alert text.
                    if (checkEmail)
                    {
                        String alt = string.Empty;
                        alt += "<script language='javascript'>";
                        alt = alt + "alert('" + rm.GetString("Alert_PermissionApplicationsavedSanction", ci) + "');";
                        alt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                        alt += "</script>";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", alt, false);
                    }
                    else
                    {
                        String alt = string.Empty;
                        alt += "<script language='javascript'>";
                        alt = alt + "alert('" + rm.GetString("Alert_PermissionApplicationsavedEmailnotsentSanction", ci) + "');";
                        alt += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Permission');";
                        alt += "</script>";
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", alt, false);
                    }

                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
        }
    }

    #endregion "Save Button activity"

    #region "RadioButton Reject Check Changed"
    /// <summary>
    /// On check changed to reject radio button, the reject radio button becomes checked
    /// and the approve, forward and pending radio buttons get unchecked.
    /// </summary>
    protected void rbRejected_OnCheckedChanged(object sender, EventArgs e)
    {
        // Makes Reject the only checked button of the four when the server handles its change
        // event.
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = true;
    }
    #endregion "RadioButton Reject Check Changed"

    #region "RadioButton Pending Check Changed"
    /// <summary>
    /// On check changed to pending radio button, the application pending radio buton,
    /// forward radio buton and reject radio buton get unchecked.
    /// </summary>
    protected void rbPending_OnCheckedChanged(object sender, EventArgs e)
    {
        // Makes Pending the only checked button of the four when the server handles its change
        // event.
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = true;
        rbRejected.Checked = false;
    }
    #endregion "RadioButton Pending Check Changed"

    #region "RadioButton Forward Check Changed"
    /// <summary>
    /// On check changed to forward radio button, the application forward radio buton,
    /// and pending radio buton and reject radio buton get unchecked.
    /// </summary>
    protected void rbForwarded_OnCheckedChanged(object sender, EventArgs e)
    {
        // Makes Forward the only checked button of the four when the server handles its change
        // event.
        rbApproved.Checked = false;
        rbForwarded.Checked = true;
        rbPending.Checked = false;
        rbRejected.Checked = false;
    }
    #endregion "RadioButton Forward Check Changed"

    #region "RadioButton Approve Check Changed"
    /// <summary>
    /// On check changed to approve radio button, the approve radio button becomes checked
    /// and the forward, pending and reject radio buttons get unchecked.
    /// </summary>
    protected void rbApproved_OnCheckedChanged(object sender, EventArgs e)
    {
        // Makes Approve the only checked button of the four when the server handles its change
        // event.
        rbApproved.Checked = true;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
    }
    #endregion "RadioButton Approve Check Changed"



    #region "Cancel btn Click"
    /// <summary>
    /// On Cancel button Click, It will take to the previous page
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {

        // When LevelId is present, missing filter keys in Session get starting values, including
        // PermissionTo_Date, and existing values are kept. The user is then sent to the permission
        // sanctions list.
        string strId = Request.QueryString["LevelId"];
        if ((Convert.ToString(Request.QueryString["LevelId"]) == string.Empty) || (Convert.ToString(Request.QueryString["LevelId"]) == null))
        { }
        else
        {
            if (Convert.ToString(Session["LevelId"]) == string.Empty)
                Session["LevelId"] = Request.QueryString["LevelId"].ToString();
            if (Convert.ToString(Session["PermissionSanctionStatus"]) == string.Empty)
                Session["PermissionSanctionStatus"] = "All";
            if (Convert.ToString(Session["strSwipeCardNo"]) == string.Empty)
                Session["strSwipeCardNo"] = "";
            if (Convert.ToString(Session["strEmployeeName"]) == string.Empty)
                Session["strEmployeeName"] = "";
            if (Convert.ToString(Session["strEmployeeCodeId"]) == string.Empty)
                Session["strEmployeeCodeId"] = "";
            if (Convert.ToString(Session["PermissionFrom_Date"]) == string.Empty)
                Session["PermissionFrom_Date"] = "";
            if (Convert.ToString(Session["PermissionTo_Date"]) == string.Empty)
                Session["PermissionTo_Date"] = "";
        }
        // Response.Redirect ends the request, so the return statement after it is not reached.
        Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=Permission");
        return;
    }
    #endregion "Cancel btn Click"

}
