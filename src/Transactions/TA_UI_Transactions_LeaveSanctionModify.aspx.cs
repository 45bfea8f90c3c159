/*
 * Lets a reporting-to person, a sanction authority or a super admin change the status of one leave
 * application, chosen by the LeaveApplication_Id query string. On first load, Page_Load reads the
 * application through SanctionViewDetails and sets which status radio buttons and which Save
 * button are usable from the viewer's role and the status. ControlCreation then redraws the
 * comment history on every request. On Save, btn_Save_Click reloads the application, checks the
 * caller's role, adjusts year-closure balances from the old status, the new status and the borrow
 * flag, and stores the new status with a conversation entry. It then mails through
 * SendMailToApplicant and sends SMS when licensed. The ViewState keys StatusOnLoad, StatusBorrow
 * and Employee_code_Id are written on first load and read back on postback, so SanctionViewDetails
 * must have run before any save.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.Reflection;
using System.Net.Mail;
using System.Text;
using System.Net.Mime;

/// <summary>
/// Page class for the sanction edit screen. Almost every method reads Session values such as
/// EmpAutoId, UserGroupName, userGroup_Id and MDateFormat, so the page takes part in session state.
/// </summary>
public class Transactions_TA_UI_Transactions_LeaveSanctionModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected UpdatePanel upLeave;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Empid;
    protected Label lblEmpid;
    protected Label lbl_EmpName;
    protected Label lbl_EmployeeName;
    protected Label lbl_FromDate;
    protected Label lblFromDate;
    protected Label lblSessionFrom;
    protected Label lbl_Todate;
    protected Label lblToDate;
    protected Label lblSessionTo;
    protected Label lbl_NoOfDays;
    protected Label lblNoOfDaysValue;
    protected Label lbl_LeaveType;
    protected Label lblLeaveType;
    protected Label lbl_Reason;
    protected Label lblReason;
    protected Label lbl_Remarks;
    protected TextBox txtRemarks;
    /// <summary>
    /// Container that ControlCreation fills with the conversation table, or hides when the
    /// application has no conversation entries.
    /// </summary>
    protected HtmlGenericControl divLeaveConversation;
    protected Label lbl_Status;
    protected Label lbl_Error;
    /// <summary>
    /// The four status radio buttons are made exclusive by their own CheckedChanged handlers, and
    /// btn_Save_Click turns the checked one into the new status text.
    /// </summary>
    protected RadioButton rbApproved;
    protected RadioButton rbForwarded;
    protected RadioButton rbPending;
    protected RadioButton rbRejected;
    /// <summary>
    /// Save is disabled, and its client confirm cleared, whenever the viewer's role and the current
    /// status allow no change.
    /// </summary>
    protected LinkButton btn_Save;
    protected LinkButton btn_Cancel;

    #region "Class Declaration

    /// <summary>
    /// Data object used only for the two e-mail address lookups of the applicant's sanction
    /// authority and reporting-to person.
    /// </summary>
    private PermissionEventData objPermissionEventData = new PermissionEventData();
    /// <summary>
    /// Data object behind every leave query and update on this page: reading the application, role
    /// lookups, balance adjustments, status save, conversation and e-mail trigger logging.
    /// </summary>
    private LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Data object for SMS: template status, gateway settings, receivers, sending and log entries.
    /// </summary>
    private SMSNotification objsms = new SMSNotification();
    

    /// <summary>
    /// Holds the single leave application row. SanctionViewDetails fills it on first load and
    /// btn_Save_Click reloads it, and both index Rows[0] directly, so the application id must match
    /// a row.
    /// </summary>
    DataTable dtSanctionView = new DataTable();
    DataSet ds_EmailIdOfSanctionAuthority = new DataSet();
    DataSet dsEmailIdOfReportingTo = new DataSet();
    cls_Common objclscommon = new cls_Common();
    DataSet dsRecordsCount = new DataSet();
    /// <summary>
    /// Starts true on every request and becomes false only in the catch block of
    /// SendMailToApplicant. Together with blnCheckSMS it picks the final alert.
    /// </summary>
    bool checkEmail = true;
     /// <summary>
     /// Starts true on every request. Each SendSMSNotifications call overwrites it, so after the
     /// receiver loop it holds the result of the last send only.
     /// </summary>
     bool blnCheckSMS = true;
    /// <summary>
    /// Result of the reporting-to count check in Page_Load. Row 0 column RecordsCount decides
    /// whether Approved starts disabled.
    /// </summary>
    DataSet ds_RecordsCountLeaveReportingTo = new DataSet();
    /// <summary>
    /// Reporting_To and Leave_Sanc_Authority of the application in row 0. The page compares them as
    /// strings with Session EmpAutoId to find the viewer's role.
    /// </summary>
    DataSet ds_ReportingToSanctionAuthorityList = new DataSet();
    /// <summary>
    /// Conversation rows for the application, read again on every request by ControlCreation.
    /// </summary>
    DataSet dsLeaveConversation = new DataSet();
    #endregion

    #region "Globals

    /// <summary>
    /// Resource manager for all visible texts. Page_Load builds it from the session language before
    /// any other method runs, so every method assumes it is set.
    /// </summary>
    ResourceManager rm;
    /// <summary>
    /// The current thread culture, passed to every rm.GetString call.
    /// </summary>
    CultureInfo ci;
    /// <summary>
    /// Read from the query string on every request. Convert.ToInt32 of a missing value gives 0.
    /// </summary>
    int LeaveApplication_Id;
    int Employee_Id;
    int LeaveTypeId;
    /// <summary>
    /// Instance field, so it starts null on each request. Page_Load sets it from the query string,
    /// btn_Save_Click sets it from the checked radio button, and SendMailToApplicant shadows it
    /// with a parameter of the same name.
    /// </summary>
    string Status;
    /// <summary>
    /// Remarks text with every single quote doubled, set in btn_Save_Click before the status save
    /// and the conversation save.
    /// </summary>
    string Remarks;
    /// <summary>
    /// Stay null unless the lookups in btn_Save_Click return a non-null, non-empty EmailId. These
    /// fields then feed the recipient rules in SendMailToApplicant.
    /// </summary>
    string strEmailIdSanctionAuthority;
    string strEmailIdReportingTo;

    string EmployeeName;
    string EmployeeEamilId;
    string strLeaveApplicationDate;
    string strNoOfDays;
    string Leave_FromDate;
    string Leave_ToDate;
    double NumberOfDays;
    /// <summary>
    /// Date format taken from Session MDateFormat, set only on first load and in btn_Save_Click.
    /// DateConvertion and the date checks in SanctionViewDetails depend on it.
    /// </summary>
    string gstrDateFormat;
    #endregion

    /// <summary>
    /// Typed access to the profile and application objects of the current context, hiding the base
    /// members of the same name.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile { get { return this.Context.Profile as System.Web.Profile.DefaultProfile; } }
    protected new ASP.global_asax ApplicationInstance { get { return this.Context.ApplicationInstance as ASP.global_asax; } }
    /// <summary>
    /// Order matters here. Texts and rm are set up first because UserRights, SanctionViewDetails
    /// and ControlCreation all use rm. The rights check may redirect away. Role-based control
    /// states are set only on first load, and ControlCreation runs on every request.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        // **** To Read Labels

        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language string is used directly as the resource base name. loadMenu
        // compares the same value with "Resources.Resource_AR" to choose the right-to-left menu
        // layout.
        rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        // Site map provider name comes from session. The breadcrumb therefore follows whatever
        // provider the login set.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);
        String jsstring = "";
        jsstring += "<script language='javascript'>";
        // Hands localized alert texts to the client functions MaxLengthh and SetAlertMessages.
        // Each text is placed inside a single-quoted JavaScript string.
        jsstring = jsstring + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        jsstring = jsstring + "SetAlertMessages('" + rm.GetString("Alert_LeaveType", ci) + "','" + rm.GetString("Alert_LeaveRestictHoliday", ci) + "','" + rm.GetString("Alert_Fromdate", ci) + "','" + rm.GetString("Alert_ToDate", ci) + "','" + rm.GetString("Alert_FillReasons", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        jsstring += "</script>";
        // Registered under the fixed key "SetAlertMessages", so the script is emitted once per
        // response.
        Page.RegisterStartupScript("SetAlertMessages", jsstring);

        // UserRights calls Response.Redirect when the group lacks view rights. That ends the
        // request, so nothing below runs for such users.
        UserRights();
        // Marks in session that the sanction page was opened.
        Session["SanctionSelected"]="1";
        // Read again on postbacks because fields do not survive between requests. ControlCreation
        // at the end needs this id.
        LeaveApplication_Id = Convert.ToInt32(Request.QueryString["LeaveApplication_Id"]);

        if (!Page.IsPostBack)
        {
            // Requires Session MDateFormat to be set; a missing value makes ToString throw here.
            gstrDateFormat = Session["MDateFormat"].ToString();
            
            // Status is still unassigned at this point, because the query string is read further
            // down, so this block runs on every first load. The two count checks only set starting
            // states; the role checks below can enable the buttons again.
            if (Status != "Approved" && Status != "Rejected")
            {
                // When the count for the logged-in employee is above zero, Approved starts
                // disabled.
                ds_RecordsCountLeaveReportingTo = objLeaveApplicationEventData.GetRecordsCountLeaveReportingTo(Convert.ToInt32(Session["EmpAutoId"]));

                if (Convert.ToInt32(ds_RecordsCountLeaveReportingTo.Tables[0].Rows[0]["RecordsCount"]) > 0)
                {

                    rbApproved.Enabled = false;



                }
                // When this count is above zero, Forwarded and Pending start disabled.
                dsRecordsCount = objLeaveApplicationEventData.GetRecordsCountLeaveSanction(Convert.ToInt32(Session["EmpAutoId"]));

                if (Convert.ToInt32(dsRecordsCount.Tables[0].Rows[0]["RecordsCount"]) > 0)
                {

                    rbForwarded.Enabled = false;
                    rbPending.Enabled = false;
                   



                }





            }

            // Must be set before SanctionViewDetails, which looks at Status in its Rejected
            // branch.
            Status = Request.QueryString["Status"];

            SanctionViewDetails();

            // Rows[0] is read below without a row count check, so the application must have a role
            // row.
            ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);

            // Outside super admin, the viewer's role decides the buttons. Someone who is both
            // reporting-to and sanction authority can only approve or reject. A reporting-to
            // person only can forward. A sanction authority only gets Approved enabled, and the
            // other buttons keep their starting states. Example: EmpAutoId "17" equal to both
            // columns enables Approved and Rejected and disables Forwarded and Pending.
            if (Status != "Approved" && Status != "Rejected")
            {
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])
                        && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                    {
                        rbApproved.Enabled = true;
                        rbForwarded.Enabled = false;
                        rbPending.Enabled = false;
                        rbRejected.Enabled = true;
                    }
                    else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"]))
                    {
                        rbApproved.Enabled = false;
                        rbForwarded.Enabled = true;
                        rbPending.Enabled = false;





                        // A reporting-to person opening an application that is already Forwarded
                        // cannot save again. Clearing OnClientClick also removes the client-side
                        // confirm.
                        if (Status == "Forwarded")
                        {
                            btn_Save.Enabled = false;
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
                    // Super admin gets every status option, whatever the counts above decided.
                    rbApproved.Enabled = true;
                    rbForwarded.Enabled = true;
                    rbPending.Enabled = true;
                    rbRejected.Enabled = true;
                }
            }
            else
            {
                // An approved application is read-only for both the reporting-to person and the
                // sanction authority. Other viewers, such as a super admin, keep Save.
                if (Status == "Approved")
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


            }
            // The menu and year labels are built only when no menu is cached in session yet.
            // loadMenu fills TopMenuPrevious, so later loads skip this.
            if (Convert.ToString(Session["TopMenuPrevious"]) == "")
            {
                GenerateMenu();
                loadMenu();
                LoadYear();
            }
            objclscommon.menu("Approvals", "248");
        }

        // Runs on every request, postbacks included, because dynamically added controls are not
        // restored by ASP.NET across postbacks.
        ControlCreation();
    }

    /// <summary>
    /// Builds the side menu HTML from getUserMenu and stores it in Session TopMenu and
    /// TopMenuPrevious. Arabic sessions get a treeview with report submenus from getReportMenu.
    /// Other sessions get up to three levels with icons and titles from derived resource keys.
    /// </summary>
    private void loadMenu()
    {
        // This local ci hides the field of the same name inside this method only.
        CultureInfo ci;
        string strCulture = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strCulture, Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        string DEMO = string.Empty;
        // DEMO stays empty unless Session Demo is exactly "Standard" or "Express". getUserMenu
        // receives it with every call.
        if (Session["Demo"] != null)
        {
            if (Session["Demo"].ToString() == "Standard")
            {
                DEMO = "Standard";
            }
            else if (Session["Demo"].ToString() == "Express")
            {
                DEMO = "Express";
            }
        }

        cls_Common objcls = new cls_Common();
        DataSet ds_Dynamic = new DataSet();
        DataSet ds_SubMenu_Dynamic = new DataSet();
        DataSet ds_subMenu = new DataSet();
        DataSet ds_Report = new DataSet();
        int j = 0;
        int intk = 0;
        string strList = string.Empty;
        string strPtags;
        string strSpan;
        string strSpantag;
        if (strCulture == "Resources.Resource_AR")
        {
            strList += "<ul class='sidebar-menu' id='MainMenu' runat='server'>";

            
            strList = "<ul class='treeview-menu'>";
            // A userGroup_Id of 0 (or none in session) adds no items, leaving only the opening
            // list tag.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                // Parent id 0 returns the top-level items. Each row's pageid is then used to fetch
                // its children.
                ds_Dynamic = objcls.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), DEMO);
                for (int k = 0; k <= ds_Dynamic.Tables[0].Rows.Count - 1; k++)
                {
                    strPtags = ds_Dynamic.Tables[0].Rows[k]["displayName"].ToString();

                    // Title and text are rm.GetString of the stored displayName. A missing
                    // resource key yields null, which concatenates as an empty string.
                    strList = strList + "<li class='hasmore'><a href='" + ds_Dynamic.Tables[0].Rows[k]["path"] + "' title='" + rm.GetString(strPtags, ci) + " '><span>" + rm.GetString(strPtags, ci) + "</span> </a>";
                    ds_SubMenu_Dynamic = objcls.getUserMenu(Convert.ToInt32(ds_Dynamic.Tables[0].Rows[k]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), DEMO);
                    strList += "<ul class='treeview-menu'>";
                    for (j = 0; j < ds_SubMenu_Dynamic.Tables[0].Rows.Count; j++)
                    {
                        strPtags = ds_SubMenu_Dynamic.Tables[0].Rows[j]["displayName"].ToString();

                        string[] FolderNames = ds_Dynamic.Tables[0].Rows[k]["path"].ToString().Split(("/".ToCharArray()));
                        if (ds_SubMenu_Dynamic.Tables[0].Rows[j]["path"].ToString() != string.Empty)
                        {
                            strList = strList + "<li class='hasmore'><a href='" + ds_SubMenu_Dynamic.Tables[0].Rows[j]["path"] + "' title='" + rm.GetString(strPtags, ci) + " '>" + rm.GetString(strPtags, ci) + " </a>";
                        }
                        else
                        {
                            strList = strList + "<li class='hasmore'><a title='" + rm.GetString(strPtags, ci) + " '><span class='nav-arrow'>" + rm.GetString(strPtags, ci) + " </span></a>";
                        }
                        // The report menu is fetched again for every child item. A child whose
                        // pageId equals a report row's ParentIdForSubMenu gets a nested dropdown
                        // of that report group.
                        ds_Report = objcls.getReportMenu("ReportsMenu", Convert.ToInt16(Session["userGroup_Id"]));
                        for (int i = 0; i <= ds_Report.Tables[0].Rows.Count - 1; i++)
                        {
                            if (ds_SubMenu_Dynamic.Tables[0].Rows[j]["pageId"].ToString() == ds_Report.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString())
                            {

                                ds_subMenu = objcls.getReportMenu(ds_Report.Tables[0].Rows[i]["ParentIdForSubMenu"].ToString(), Convert.ToInt16(Session["userGroup_Id"]));
                                strList += "<ul class='dropdown'>";

                                for (intk = 0; intk < ds_subMenu.Tables[0].Rows.Count; intk++)
                                {
                                    strSpan = ds_subMenu.Tables[0].Rows[intk]["displayName"].ToString();
                                    strList = strList + "<li class='hasmore'><a href='" + ds_subMenu.Tables[0].Rows[intk]["path"] + "' title='" + rm.GetString(strSpan, ci) + " '>" + rm.GetString(strSpan, ci) + "</a></li>";
                                }
                                strList += "</ul>";
                            }

                        }
                        strList += "</li>";
                    }

                    strList += "</ul>";

                    strList += "</li>";
                    ds_SubMenu_Dynamic.Dispose();
                    intk = intk + 1;
                }
            }
            strList += "</ul>";
            strList += "</div>";
        }
        else
        {
            // Non-Arabic layout: a top item, its children, and optionally grandchildren. Nested
            // lists open only when rows exist, and close under the same condition.
            if (Convert.ToInt16(Session["userGroup_Id"]) != 0)
            {
                ds_Dynamic = objcls.getUserMenu(0, Convert.ToInt16(Session["userGroup_Id"]), DEMO);
                for (int k = 0; k <= ds_Dynamic.Tables[0].Rows.Count - 1; k++)
                {
                    strPtags = Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["displayName"]);

                    // Resource keys come from the display name. For example, "Approvals" looks up
                    // "Approvals_Title" for the tooltip and "Approvals_Icon" for an image file
                    // name under dist/img/.
                    strSpantag = strPtags + "_Title";
                    strSpan = strPtags + "_Icon";
                    ds_SubMenu_Dynamic = objcls.getUserMenu(Convert.ToInt32(ds_Dynamic.Tables[0].Rows[k]["pageid"]), Convert.ToInt16(Session["userGroup_Id"]), DEMO);
                    // Top items with children get a right-angle arrow and open a nested list,
                    // which the matching check after the child loop closes.
                    if (ds_SubMenu_Dynamic.Tables[0].Rows.Count > 0)
                    {
                        strList = strList + "<li id='" + Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["displayName"]) + "'><a class='menu-hed' href='" + ds_Dynamic.Tables[0].Rows[k]["path"] + "' id='" + Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["pageid"]) + "' title='" + rm.GetString(strSpantag, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strSpan, ci) + "'><span>" + rm.GetString(strPtags, ci) + "</span><i class='fa fa-angle-right pull-right'></i></a>";
                        strList += "<ul class='treeview-menu'>";

                    }
                    else
                    {
                        strList = strList + "<li id='" + Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["displayName"]) + "'><a class='menu-hed' href='" + ds_Dynamic.Tables[0].Rows[k]["path"] + "' id='" + Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["pageid"]) + "' title='" + rm.GetString(strSpantag, ci) + " '><img class='icon' src='dist/img/" + rm.GetString(strSpan, ci) + "'><span>" + rm.GetString(strPtags, ci) + "</span></a>";

                    }


                    for (j = 0; j < ds_SubMenu_Dynamic.Tables[0].Rows.Count; j++)
                    {
                        strPtags = Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["displayName"]);

                         strSpan = strPtags + "_Title";
                        string[] FolderNames = Convert.ToString(ds_Dynamic.Tables[0].Rows[k]["path"]).Split(("/".ToCharArray()));
                        // A child with an empty path is drawn as an anchor without href, plus an
                        // arrow, as the opener for its own grandchildren list.
                        if (ds_SubMenu_Dynamic.Tables[0].Rows[j]["path"].ToString() != string.Empty)
                        {

                            strList = strList + "<li id='" + Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["displayName"]) + "'><a href='" + ds_SubMenu_Dynamic.Tables[0].Rows[j]["path"] + "' id='" + Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strSpan, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strPtags, ci) + " </a>";
                        }
                        else
                        {


                            strList = strList + "<li id='" + Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["displayName"]) + "'><a id='" + Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["pageid"]) + "' title='" + rm.GetString(strSpan, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strPtags, ci) + " <i class='fa fa-angle-right pull-right' style='padding-left:10px' ></i></a>";
                        }
                        // Grandchildren are fetched with the child's pageId. When there are none,
                        // no nested list is written for that child.
                        ds_subMenu = objcls.getUserMenu(Convert.ToInt32(ds_SubMenu_Dynamic.Tables[0].Rows[j]["pageId"]), Convert.ToInt16(Session["userGroup_Id"]), DEMO);
                        if (ds_subMenu.Tables[0].Rows.Count > 0)
                        {
                            strList = strList + "<ul class='treeview-menu' id='" + Convert.ToString(ds_SubMenu_Dynamic.Tables[0].Rows[j]["displayname"]) + "' style='padding:10px'>";
                            for (intk = 0; intk < ds_subMenu.Tables[0].Rows.Count; intk++)
                            {
                                strSpan = Convert.ToString(ds_subMenu.Tables[0].Rows[intk]["displayName"]);
                                string strChildspan = strSpan + "_Title";
                                strList = strList + "<li class='active' id='" + Convert.ToString(ds_subMenu.Tables[0].Rows[intk]["displayName"]) + "' style='padding-left:8px'><a href='" + ds_subMenu.Tables[0].Rows[intk]["path"] + "' id='" + Convert.ToString(ds_subMenu.Tables[0].Rows[intk]["pageid"]) + "' title='" + rm.GetString(strChildspan, ci) + " '><i class='fa fa-circle-o'></i>" + rm.GetString(strSpan, ci) + "</a></li>";
                            }

                            // Exactly two grandchildren add an extra line-spec item before the
                            // nested list closes.
                            if (ds_subMenu.Tables[0].Rows.Count == 2)
                            {
                                strList += "<li class='line-spec'></li>";
                            }
                            strList += "</ul>";
                        }
                        strList += "</li>";



                    }
                    if (ds_SubMenu_Dynamic.Tables[0].Rows.Count > 0)
                    {
                        strList += "</ul>";
                    }
                    strList += "</li>";
                    ds_SubMenu_Dynamic.Dispose();
                    intk = intk + 1;
                }
            }
        }

        ds_Dynamic.Clear();
        ds_Dynamic.Dispose();
        // Both session keys get the same HTML. Page_Load treats a non-empty TopMenuPrevious as a
        // sign that the menu is already built.
        Session["TopMenu"] = strList;
        Session["TopMenuPrevious"] = strList;
    }
    /// <summary>
    /// Returns to the sanctions list. Before that it copies LevelId from the query string into
    /// session, and sets LeaveSanctionStatus to "All", only when session does not already hold a
    /// value.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Convert.ToString of a string passes null through unchanged, so this check is false when
        // the query string has no LevelId.
        if (Convert.ToString(Request.QueryString["LevelId"]) != null)
        {
            // Convert.ToString of a null session object gives an empty string, so this covers both
            // a missing and an empty value.
            if (Convert.ToString(Session["LevelId"]) == string.Empty) 
            {
                Session["LevelId"] = Request.QueryString["LevelId"].ToString();
            }
        }

        if (Convert.ToString(Request.QueryString["Status"]) != null)
        {
            if (Convert.ToString(Session["LeaveSanctionStatus"]) == string.Empty)
            {
                Session["LeaveSanctionStatus"] = "All";
            }
        }

        Response.Redirect("../Transactions/TA_UI_Transaction_Sanctions.aspx?Type=Leave");
    }
    /// <summary>
    /// Each CheckedChanged handler checks its own button and clears the other three. The four
    /// buttons therefore stay exclusive whatever grouping the markup uses.
    /// </summary>
    protected void rbRejected_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = true;
    }
    protected void rbPending_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = false;
        rbPending.Checked = true;
        rbRejected.Checked = false;
    }
    protected void rbForwarded_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = false;
        rbForwarded.Checked = true;
        rbPending.Checked = false;
        rbRejected.Checked = false;
    }
    protected void rbApproved_OnCheckedChanged(object sender, EventArgs e)
    {
        rbApproved.Checked = true;
        rbForwarded.Checked = false;
        rbPending.Checked = false;
        rbRejected.Checked = false;
    }
    /// <summary>
    /// Saves a status change. It checks the caller's role, reloads the application, maps the
    /// checked radio to a status, and rejects an unchanged choice. For leave-type records it
    /// adjusts year-closure balances and runs borrow checks. It then saves the status and a
    /// conversation entry, resets the processed-data flag, and sends mail when the stored status
    /// changed. SMS goes out when licensed, and the last step shows a result alert that moves back
    /// to the list.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        string strType;
        int IntYearsettings_Id;
        string strPopUp;

        // Needs LevelId in the query string whenever session has none, because the query value is
        // dereferenced directly.
        if (Convert.ToString(Session["LevelId"]) == string.Empty)
        {
            Session["LevelId"] = Request.QueryString["LevelId"].ToString();
        }

        if (Convert.ToString(Session["LeaveSanctionStatus"]) == string.Empty)
        {
            Session["LeaveSanctionStatus"] = "All";
        }

        gstrDateFormat = Session["MDateFormat"].ToString();

        LeaveApplication_Id = Convert.ToInt32(Request.QueryString["LeaveApplication_Id"]);

        // Users other than super admin and special-rights users must be the application's
        // reporting-to person or sanction authority. Otherwise, or when no role row exists, the
        // handler returns without saving and without any message.
        if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin" && Convert.ToString(Session["HasSpecialRights"]) != "True")
        {
            ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);
            if (ds_ReportingToSanctionAuthorityList.Tables[0].Rows.Count == 0
                || (Convert.ToString(Session["EmpAutoId"]) != Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])
                && Convert.ToString(Session["EmpAutoId"]) != Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"])))
            {
                return;
            }
        }

        // The application is reloaded here rather than taken from the labels. The employee, dates,
        // type and year id therefore come from the current stored row.
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);

        EmployeeName = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
        Employee_Id = Convert.ToInt32(dtSanctionView.Rows[0]["Employee_Id"]);
        EmployeeEamilId = dtSanctionView.Rows[0]["EmailId"].ToString();
        strLeaveApplicationDate = dtSanctionView.Rows[0]["Leave_ApplicationDate"].ToString();
        strNoOfDays = dtSanctionView.Rows[0]["NumberOfDays"].ToString();
        // Dates are converted to the session date format. The borrow checks and
        // UpdateProcessedDataFlag receive them in that form.
        Leave_FromDate = objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_FromDate"].ToString());
        Leave_ToDate = objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_ToDate"].ToString());
        // Stored in ViewState only; nothing in this class reads it back.
        ViewState["LevelName"] = dtSanctionView.Rows[0]["LevelName"].ToString();
        strType = dtSanctionView.Rows[0]["Type"].ToString();
        IntYearsettings_Id = Convert.ToInt16(dtSanctionView.Rows[0]["YearSettings_Id"]);

        // The first checked button in the order Approved, Forwarded, Pending, Rejected gives the
        // new status. With none checked, Status is empty.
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

        if (Status == string.Empty)
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ChooseOption", ci) + "');", true);
        }
        else
        {
            // Both branches apply the same rule. Choosing the status named in the query string,
            // meaning the one the page was opened with, alerts and saves nothing. Example: opened
            // with Status=Pending and Pending still checked leads to "select any other option".
            if (Convert.ToString(Session["UserGroupName"]) == "SuperAdmin" || Convert.ToString(Session["HasSpecialRights"]) == "True")
            {
                if (Request.QueryString["Status"] == Status)
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";
                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_SelectAnyOtherOption", ci) + "');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                    return;
                }
            }
            else
            {
                if (Request.QueryString["Status"] == Status)
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";
                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_SelectAnyOtherOption", ci) + "');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                    return; // "Select any other option for the change of status ";
                }
            }

            NumberOfDays = Convert.ToDouble(dtSanctionView.Rows[0]["NumberOfDays"]);
            LeaveTypeId = Convert.ToInt32(dtSanctionView.Rows[0]["LeaveType_id"]);
            // Single quotes are doubled before storage, so "don't" is passed on as "don''t".
            Remarks = txtRemarks.Text.Trim().Replace("'", "''");

            bool IsValid = true;
            int RecordsCount = 0;
            int RecordsCountLeave = 0;

            try
            {
                // Only records of Type "Leave" touch year-closure balances. Other types go
                // straight to the status save.
                if (strType == "Leave")
                {
                    // Non-borrowed leave. A move into Approved calls the year-closure update with
                    // "A". A move out of Approved, a move from Rejected to Forwarded or Pending,
                    // and a move into Rejected each call it with "R", after CheckBorrowLeaveExists
                    // finds no borrowed record for the dates. Other changes, such as Forwarded to
                    // Pending, touch no balance.
                    if (this.ViewState["StatusBorrow"].ToString() == "False")
                    {
                        if (this.ViewState["StatusOnLoad"].ToString() != Status)
                        {
                            if (Status == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "A", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                            else if ((Status == "Rejected" || Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Approved")
                            {
                                // Any borrowed record in the same date range and leave type blocks
                                // the change with an alert. Nothing is saved.
                                RecordsCount = objLeaveApplicationEventData.CheckBorrowLeaveExists(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                if (RecordsCount > 0)
                                {
                                    IsValid = false;

                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_BorrowLeavesareavailabletoapprovereject", ci) + "');", true);

                                    return;
                                }

                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "R", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                            else if ((Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Rejected")
                            {
                                RecordsCount = objLeaveApplicationEventData.CheckBorrowLeaveExists(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                if (RecordsCount > 0)
                                {
                                    IsValid = false;

                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_BorrowLeavesareavailabletoapprovereject", ci) + "');", true);

                                    return;
                                }

                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "R", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                            else if (Status == "Rejected")
                            {
                                RecordsCount = objLeaveApplicationEventData.CheckBorrowLeaveExists(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                if (RecordsCount > 0)
                                {
                                    IsValid = false;

                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_BorrowLeavesareavailabletoapprovereject", ci) + "');", true);

                                    return;
                                }

                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "R", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                        }
                    }
                    else if (this.ViewState["StatusBorrow"].ToString() == "True")
                    {
                        DataSet dsRemainingLeaves = new DataSet();
                        double RemainingNoOfLeaves = 0;

                        if (this.ViewState["StatusOnLoad"].ToString() != Status)
                        {
                            if ((Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Rejected")
                            {
                                dsRemainingLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                // Naming the first table "Details" lets the lookup by name below
                                // find it.
                                dsRemainingLeaves.Tables[0].TableName = "Details";
                                if (dsRemainingLeaves.Tables.Count > 0)
                                {
                                    if (dsRemainingLeaves.Tables[0].Rows.Count > 0)
                                    {
                                        RemainingNoOfLeaves = Convert.ToDouble(dsRemainingLeaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                    }
                                }

                                // RemainingNoOfLeaves stays 0 when no row comes back, so missing
                                // balance data does not block the change.
                                if (RemainingNoOfLeaves > 0)
                                {
                                    IsValid = false;

                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci) + "');", true);
                                    return;
                                }
                            }
                            else if (Status == "Approved")
                            {
                                RecordsCountLeave = objLeaveApplicationEventData.CheckLeaveExistsBeforeBorrow(Leave_FromDate, Leave_ToDate, LeaveTypeId, Employee_Id);
                                if (RecordsCountLeave > 0)
                                {
                                    IsValid = false;


                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Alreadycurrentyearleaveapplicationsareavailabletoapprovereject", ci) + "');", true);
                                    return;
                                }

                                dsRemainingLeaves = objLeaveApplicationEventData.GetRemainingNumberOfLeaves(Employee_Id, LeaveTypeId);
                                dsRemainingLeaves.Tables[0].TableName = "Details";
                                if (dsRemainingLeaves.Tables.Count > 0)
                                {
                                    if (dsRemainingLeaves.Tables[0].Rows.Count > 0)
                                    {
                                        RemainingNoOfLeaves = Convert.ToDouble(dsRemainingLeaves.Tables["Details"].Rows[0]["RemainingNoOfLeaves"]);
                                    }
                                }

                                if (RemainingNoOfLeaves > 0)
                                {
                                    IsValid = false;

                                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Currentyearquotaavailableforthisleavetype", ci) + "');", true);
                                    return;
                                }

                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "AB", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                            else if ((Status == "Rejected" || Status == "Forwarded" || Status == "Pending") && this.ViewState["StatusOnLoad"].ToString() == "Approved")
                            {
                                objLeaveApplicationEventData.UpdateYearClosureByLeaveSanction(NumberOfDays, LeaveTypeId, Employee_Id, "RB", Convert.ToInt32(Session["EmpAutoId"]), IntYearsettings_Id);
                            }
                        }
                    }
                }

                if (IsValid == true)
                {
                    // Saves the new status and the escaped remarks, with the logged-in employee as
                    // the one acting.
                    objLeaveApplicationEventData.UpdateLeaveApplicationSanction(LeaveApplication_Id, Status, Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                }

               
                // Adds a conversation row for this decision. ControlCreation shows it on the next
                // load. The logged-in employee id is passed in both employee positions.
                objLeaveApplicationEventData.UpdateLeaveApplicationConversation(LeaveApplication_Id, Status, Convert.ToInt32(Session["EmpAutoId"]), Remarks, Convert.ToInt32(Session["EmpAutoId"]));
                // Flag 0 for the employee and date range is set on every save, whether or not the
                // status changed.
                objLeaveApplicationEventData.UpdateProcessedDataFlag(Employee_Id, Leave_FromDate, Leave_ToDate, 0);


                // StatusOnLoad is the status stored when the page first opened. Mail goes out only
                // when the saved status differs from it.
                if (this.ViewState["StatusOnLoad"].ToString() != Status)
                {
                    // Each address is kept only when the column is neither DBNull nor empty.
                    // Otherwise the field stays null for SendMailToApplicant.
                    ds_EmailIdOfSanctionAuthority = objPermissionEventData.SelectMailIdOfSanctionAuthority(Employee_Id);
                    if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows.Count > 0)
                    {
                        if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"] != DBNull.Value)
                        {
                            if (ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString() != string.Empty)
                            {
                                strEmailIdSanctionAuthority = ds_EmailIdOfSanctionAuthority.Tables[0].Rows[0]["EmailId"].ToString();
                            }
                        }
                    }
                    dsEmailIdOfReportingTo = objPermissionEventData.SelectMailIdOfReportingTo(Employee_Id);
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

                    // The leave type passed is the label text, which SanctionViewDetails already
                    // translated. The remarks are escaped again from the text box in the same way
                    // as Remarks.
                    SendMailToApplicant(Convert.ToInt32(Session["LevelId"]), LeaveApplication_Id, EmployeeEamilId, strEmailIdReportingTo, strEmailIdSanctionAuthority, EmployeeName, Status, txtRemarks.Text.Trim().Replace("'", "''"), strLeaveApplicationDate, strNoOfDays, lblLeaveType.Text);
                }

                #region Integration Mail and SMS

                // SMS runs only when CheckPageExistsInLicense(244) returns a positive count, and
                // only when the template for the new status is switched on.
                try
                {
                    int intPagee = 0;
                    intPagee = objclscommon.CheckPageExistsInLicense(244);

                    if (intPagee > 0)
                    {
                        DataSet ds = new DataSet();
                        DataSet dsSMS = new DataSet();

                        Boolean ToEmployee = false;

                        string strgServiceUrl = string.Empty;
                        string strDestinationKey = string.Empty;
                        string strMessageKey = string.Empty;
                        string strEmpMobileNo = string.Empty;
                        string strespSwipeCardNum = string.Empty;

                        Boolean blnchecksendermail = false;

                        string empName = string.Empty;

                        string strTemplateName = string.Empty;

                        // Each status has its own template name. The template's Status column must
                        // be true for anything to be sent.
                        if (Status == "Pending")
                        {
                            strTemplateName = "Leave Application - Apply";
                        }
                        else if (Status == "Forwarded")
                        {
                            strTemplateName = "Leave Application - Forward";
                        }
                        else if (Status == "Approved")
                        {
                            strTemplateName = "Leave Application - Approved";
                        }
                        else if (Status == "Rejected")
                        {
                            strTemplateName = "Leave Application - Rejected";
                        }

                        dsSMS = objsms.GetTemplateStauts(strTemplateName);

                        if (dsSMS.Tables.Count > 0)
                        {
                            if (dsSMS.Tables[0].Rows.Count > 0 && Convert.ToBoolean(dsSMS.Tables[0].Rows[0]["Status"]) == true)
                            {
                                // Gateway URL and keys come from row 0 of the gateway settings,
                                // and the template's ToEmployee flag decides whether the applicant
                                // is also texted.
                                ds = objsms.SelectGatewayDetails();

                                if (ds.Tables.Count > 0)
                                {
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {
                                        if (ds.Tables[0].Rows[0]["ServiceUrl"] != null)
                                        {
                                            strgServiceUrl = Convert.ToString(ds.Tables[0].Rows[0]["ServiceUrl"]);
                                        }

                                        if (ds.Tables[0].Rows[0]["DestinationKey"] != null)
                                        {
                                            strDestinationKey = Convert.ToString(ds.Tables[0].Rows[0]["DestinationKey"]);
                                        }

                                        if (ds.Tables[0].Rows[0]["MessageKey"] != null)
                                        {
                                            strMessageKey = Convert.ToString(ds.Tables[0].Rows[0]["MessageKey"]);
                                        }

                                        if (dsSMS.Tables[0].Rows[0]["ToEmployee"] != null)
                                        {
                                            ToEmployee = Convert.ToBoolean(dsSMS.Tables[0].Rows[0]["ToEmployee"]);

                                        }

                                        if (ToEmployee == true)
                                        {
                                            // Applicant mobile number, code id and first name come
                                            // from the reloaded application row. The code id is
                                            // also the sender key in every send and log call.
                                            if (dtSanctionView.Rows.Count > 0)
                                            {
                                                if (dtSanctionView.Rows[0]["Mobile_Number"] != null)
                                                {
                                                    strEmpMobileNo = Convert.ToString(dtSanctionView.Rows[0]["Mobile_Number"]);
                                                }
                                                if (dtSanctionView.Rows[0]["Employee_code_id"] != null)
                                                {
                                                    strespSwipeCardNum = Convert.ToString(dtSanctionView.Rows[0]["Employee_code_id"]);
                                                }
                                                if (dtSanctionView.Rows[0]["Employee_FirstName"] != null)
                                                {
                                                    empName = Convert.ToString(dtSanctionView.Rows[0]["Employee_FirstName"]);
                                                }
                                            }
                                        }
                                        DataSet dsNotifications = new DataSet();

                                       

                                        // Only the part of the leave type label before the first
                                        // '/' is passed. For example, "A/B" gives "A".
                                        String[] DteArray = Convert.ToString(lblLeaveType.Text).Split('/');
                                        // The result holds the message text in table 0 row 0 and
                                        // the receivers in table 1. Both are indexed below once
                                        // any table exists.
                                        dsNotifications = objsms.GetReceiversDetails(strTemplateName, strespSwipeCardNum, EmployeeName, lblFromDate.Text + " To " + lblToDate.Text, DteArray[0], Convert.ToString(strNoOfDays));

                                        if (dsNotifications.Tables.Count > 0)
                                        {
                                            if (dsNotifications.Tables[1].Rows.Count > 0)
                                            {
                                                foreach (DataRow dr in dsNotifications.Tables[1].Rows)
                                                {

                                                    // Receivers with a mobile number are texted. Others
                                                    // get a log entry saying no number is configured.
                                                    if (Convert.ToString(dr["Mobile_Number"]) != "")
                                                    {
                                                        blnCheckSMS = objsms.SendSMSNotifications(strgServiceUrl, strDestinationKey, strMessageKey, Convert.ToString(dr["Receivers"]), Convert.ToString(dsNotifications.Tables[0].Rows[0]["Message"]), Convert.ToString(dr["Mobile_Number"]), strespSwipeCardNum, strTemplateName, Convert.ToString(dr["SwipeCardNo"]));

                                                        

                                                        if (ToEmployee == true)
                                                        {
                                                            // When the applicant is already one of the
                                                            // receivers, this flag stops a second text to the
                                                            // applicant below.
                                                            if (Convert.ToString(dr["SwipeCardNo"]) == strespSwipeCardNum)
                                                            {
                                                                blnchecksendermail = true;
                                                            }
                                                        }
                                                        
                                                    }
                                                    else
                                                    {
                                                        objsms.InsertLogDetails(strTemplateName, Convert.ToString(dr["SwipeCardNo"]), strespSwipeCardNum, false, Convert.ToString(dsNotifications.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                objsms.InsertLogDetails(strTemplateName, "", strespSwipeCardNum, false, Convert.ToString(dsNotifications.Tables[0].Rows[0]["Message"]), "Receivers are not having the configured usergroup");
                                            }

                                            // With ToEmployee on, the applicant is texted
                                            // separately when a number exists and no receiver row
                                            // already covered them. A missing number is logged
                                            // instead.
                                            if (ToEmployee == true)
                                            {
                                                if (strEmpMobileNo != string.Empty && blnchecksendermail == false)
                                                {
                                                    blnCheckSMS = objsms.SendSMSNotifications(strgServiceUrl, strDestinationKey, strMessageKey, Convert.ToString(empName), Convert.ToString(dsNotifications.Tables[0].Rows[0]["Message"]), Convert.ToString(strEmpMobileNo), strespSwipeCardNum, strTemplateName, Convert.ToString(strespSwipeCardNum));
                                                }
                                                else
                                                {
                                                    if (strEmpMobileNo == string.Empty && blnchecksendermail == false)
                                                    {
                                                        objsms.InsertLogDetails(strTemplateName, Convert.ToString(strespSwipeCardNum), strespSwipeCardNum, false, Convert.ToString(dsNotifications.Tables[0].Rows[0]["Message"]), "Mobile Number is not configured in employee master");
                                                    }
                                                }
                                            }
                                            


                                        }
                                       

                                    }
                                }
                            }

                        }

                    }


                }
                catch (Exception ex)
                {

                    throw ex;


                }

                #endregion

                // The alert follows the two send flags: all sent, mail failed, SMS failed, or both
                // failed. The last case reuses the mail-failed text. Every branch replaces the
                // page with the sanctions list, so Back does not return here.
                if (checkEmail == true && blnCheckSMS == true)
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";

                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSaved", ci) + "');";



                    strPopUp += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                }
                else if (checkEmail == false && blnCheckSMS == true)
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";

                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent", ci) + "');";

                    strPopUp += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                }
                else if (checkEmail == true && blnCheckSMS == false)
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";

                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_LeaveApplicationSavedbutSMSisnottriggeredSanction", ci) + "');";
                    strPopUp += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                }
                else
                {
                    strPopUp = string.Empty;
                    strPopUp += "<script language='javascript'>";

                    strPopUp = strPopUp + "alert('" + rm.GetString("Alert_LeaveSanctionApplicationSavedEmailnotsent", ci) + "');";




                    strPopUp += "location.replace('TA_UI_Transaction_Sanctions.aspx?Type=Leave');";
                    strPopUp += "</script>";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strPopUp, false);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    #region "Methods"

    /// <summary>
    /// Fills the labels from the stored application, translates the leave type and session texts,
    /// and stores StatusOnLoad, StatusBorrow and Employee_code_Id in ViewState for postbacks. It
    /// checks the radio that matches the stored status. For a Rejected application opened with
    /// Status=Rejected, it lets the viewer's role reopen leave dated from today onward.
    /// </summary>
    private void SanctionViewDetails()
    {
        dtSanctionView = objLeaveApplicationEventData.GetLeaveApplicationByLeaveApplicationId(LeaveApplication_Id);

        // SendMailToApplicant reads this back on postback for the subject and the <<EmployeeId>>
        // placeholder.
        ViewState["Employee_code_Id"] = dtSanctionView.Rows[0]["Employee_code_Id"].ToString();
        lblEmpid.Text = dtSanctionView.Rows[0]["employeeid"].ToString();
        lbl_EmployeeName.Text = dtSanctionView.Rows[0]["Employee_FirstName"].ToString();
        lblFromDate.Text = dtSanctionView.Rows[0]["Leave_FromDate"].ToString();
        lblToDate.Text = dtSanctionView.Rows[0]["Leave_ToDate"].ToString();
        lblNoOfDaysValue.Text = dtSanctionView.Rows[0]["NumberOfDays"].ToString();
        lblLeaveType.Text = dtSanctionView.Rows[0]["LeaveType"].ToString();

        // Exact matches are tried first, then text containing "LOP", then text containing "Leave".
        // A type containing both words takes only the LOP replacement. For example, "Casual Leave"
        // becomes "Casual " plus the localized leave word.
        if (lblLeaveType.Text == "Restricted Holiday")
            lblLeaveType.Text = rm.GetString("Holiday_RestrictedHoliday", ci);
        else if (lblLeaveType.Text == "Comp Off")
            lblLeaveType.Text = rm.GetString("Caption_CompOff", ci);
        else if (lblLeaveType.Text.Contains("LOP"))
            lblLeaveType.Text = lblLeaveType.Text.Replace("LOP", rm.GetString("lbl_LOP", ci));
        else if (lblLeaveType.Text == "ESI")
        lblLeaveType.Text = rm.GetString("Caption_ESI", ci);
        else if (lblLeaveType.Text.Contains("Leave"))
            lblLeaveType.Text = lblLeaveType.Text.Replace("Leave", rm.GetString("LeaveApplication_Leave", ci));

        // Label.Text is rendered without encoding, so the reason is HTML-encoded first.
        lblReason.Text = HttpUtility.HtmlEncode(dtSanctionView.Rows[0]["Reason"].ToString());
        lblSessionFrom.Text = dtSanctionView.Rows[0]["Leave_SessionFrom"].ToString();
        lblSessionTo.Text = dtSanctionView.Rows[0]["Leave_SessionTo"].ToString();


        // Only the exact values "First half" and "Second half" are translated. Any other stored
        // session text is shown as it is.
        if (lblSessionFrom.Text == "First half")
            lblSessionFrom.Text = rm.GetString("Caption_Firsthalf", ci);
        else if (lblSessionFrom.Text == "Second half")
            lblSessionFrom.Text = rm.GetString("Caption_Secondhalf", ci);
            


        if (lblSessionTo.Text == "First half")
            lblSessionTo.Text = rm.GetString("Caption_Firsthalf", ci);
        else if (lblSessionTo.Text == "Second half")
            lblSessionTo.Text = rm.GetString("Caption_Secondhalf", ci);
    


        // These raw English status and borrow flag values drive all transition rules in
        // btn_Save_Click.
        ViewState["StatusOnLoad"] = dtSanctionView.Rows[0]["Status"].ToString();
        ViewState["StatusBorrow"] = dtSanctionView.Rows[0]["IsBorrow"].ToString();

        if (dtSanctionView.Rows[0]["Status"].ToString() == "Pending")
        {
            rbPending.Checked = true;
        }
        else if (dtSanctionView.Rows[0]["Status"].ToString() == "Forwarded")
        {
            rbForwarded.Checked = true;
        }
        else if (dtSanctionView.Rows[0]["Status"].ToString() == "Rejected")
        {
            rbRejected.Checked = true;
            // Status here is the query string value that Page_Load set before calling this method.
            if (Status == "Rejected")
            {
                ds_ReportingToSanctionAuthorityList = objLeaveApplicationEventData.SelectReportingToSanctionAuthority(LeaveApplication_Id);


                // For viewers other than super admin, reopening a rejected application needs both
                // leave dates on or after the reference day. Example: with the reference on day
                // 10, leave from day 12 to 13 passes, while leave from day 9 to 12 fails and Save
                // is disabled.
                if (Convert.ToString(Session["UserGroupName"]) != "SuperAdmin")
                {
                    if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Reporting_To"])
                        && Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                    {
                        string dtfrom = objclscommon.DateConvertion(gstrDateFormat, DateTime.Now.ToString());
                        if (Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_FromDate"].ToString())) >= Convert.ToDateTime(dtfrom) && Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_ToDate"].ToString())) >= Convert.ToDateTime(dtfrom))
                        {
                            // With Status equal to Rejected in this branch, the chain ends up
                            // checking rbRejected.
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
                        string dtfrom = objclscommon.DateConvertion(gstrDateFormat, DateTime.Now.ToString());
                        if (Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_FromDate"].ToString())) >= Convert.ToDateTime(dtfrom) && Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_ToDate"].ToString())) >= Convert.ToDateTime(dtfrom))
                        {
                            rbForwarded.Enabled = true;

                        }
                        else
                        {
                            btn_Save.Enabled = false;
                            btn_Save.OnClientClick = null;
                        }
                    }
                    else if (Convert.ToString(Session["EmpAutoId"]) == Convert.ToString(ds_ReportingToSanctionAuthorityList.Tables[0].Rows[0]["Leave_Sanc_Authority"]))
                    {
                        // The sanction-authority branch builds its reference from today's date as
                        // yyyy-MM-dd. The other two branches convert the current date and time
                        // through DateConvertion.
                        string dtfrom = DateTime.Today.ToString("yyyy-MM-dd");
                        if (Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_FromDate"].ToString())) >= Convert.ToDateTime(dtfrom) && Convert.ToDateTime(objclscommon.DateConvertion(gstrDateFormat, dtSanctionView.Rows[0]["Leave_ToDate"].ToString())) >= Convert.ToDateTime(dtfrom))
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
            }
        }
        else if (dtSanctionView.Rows[0]["Status"].ToString()  == "Approved")
        {
            // For Approved, only the radio is checked. Page_Load handles disabling Save for the
            // roles involved.
            rbApproved.Checked = true;
        }
    }

    /// <summary>
    /// Builds and sends the notice mail. It translates the leave type, loads the template
    /// ScriptText, chooses the sender and recipients from the status and the login address, fills
    /// the placeholders, and sends through objclscommon.SendMail. Any exception sets checkEmail to
    /// false and logs the mail into the e-mail trigger table.
    /// </summary>
    private void SendMailToApplicant(int LevelID, int LeaveApplication_Id, string EmployeeEamilId, string strEmailIdReportingTo, string strEmailIdSanctionAuthority, string EmployeeName, string Status, string Remarks, string LeaveApplicationDate, string NoOfDays,string strLeaveType)
    {
        System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
        SmtpClient smtpClient = new SmtpClient();
        string strFrom = string.Empty;
        string emailHtml;
        DataTable listemail = new DataTable();
        string ScriptCode;
        ContentType mimeType = new System.Net.Mime.ContentType("text/plain");
        ContentType mimeType1 = new System.Net.Mime.ContentType("text/html");
        AlternateView alternate = null;
        AlternateView alternate1 = null;

        try
        {


            // Same leave type mapping as SanctionViewDetails, applied to the value passed in.
            if (strLeaveType == "Restricted Holiday")
                 strLeaveType = rm.GetString("Holiday_RestrictedHoliday", ci);
            else if (strLeaveType == "Comp Off")
                strLeaveType = rm.GetString("Caption_CompOff", ci);
            else if (strLeaveType.Contains("LOP"))
                strLeaveType = strLeaveType.Replace("LOP", rm.GetString("lbl_LOP", ci));
            else if (strLeaveType == "ESI")
                strLeaveType = rm.GetString("Caption_ESI", ci);
            else if (strLeaveType.Contains("Leave"))
                strLeaveType = strLeaveType.Replace("Leave", rm.GetString("LeaveApplication_Leave", ci));
                

            ScriptCode = "Leave Application Sanction By Reporting to Person";

            // The template row is read at index 0, so the script code must exist. Its ScriptText
            // holds <<...>> placeholders that are replaced below.
            listemail = objLeaveApplicationEventData.GetEmailScripts(ScriptCode);
            // Create the HTML view 
            emailHtml = listemail.Rows[0]["ScriptText"].ToString();


            string emp_code_id = this.ViewState["Employee_code_Id"].ToString();

            // The sender is the logged-in user's e-mail when set, otherwise the FromId application
            // setting.
            if (Session["loginEmailId"] != null && Convert.ToString(Session["loginEmailId"]) != string.Empty)
            {
                message.From = new MailAddress(Convert.ToString(Session["loginEmailId"]));
                strFrom = Convert.ToString(Session["loginEmailId"]);
            }
            else
            {
                message.From = new MailAddress(ConfigurationManager.AppSettings.Get("FromId"));
                strFrom = Convert.ToString(ConfigurationManager.AppSettings.Get("FromId"));
            }
            // Forwarded mail goes to the sanction authority, with the applicant copied when their
            // address is not empty.
            if (Status == "Forwarded")
            {
                if (strEmailIdSanctionAuthority != string.Empty)
                {
                    message.To.Add(new MailAddress(strEmailIdSanctionAuthority));//sanction authority
                }
                if (EmployeeEamilId != string.Empty)
                {
                    message.CC.Add(new MailAddress(EmployeeEamilId));//employee
                }
               
            }
            // For other statuses the applicant is always the To recipient. In addition, the
            // reporting-to person is copied when the login address equals the sanction authority's
            // and the two role addresses differ. Example: authority A and reporting-to B, with
            // login A approving, mails the applicant and copies B.
            if (Session["loginEmailId"] != null)
            {
                if (Session["loginEmailId"].ToString() != string.Empty)
                {
                    if (strEmailIdSanctionAuthority != strEmailIdReportingTo)
                    {
                        if (Status != "Forwarded")
                        {
                            if (Session["loginEmailId"].ToString() == strEmailIdSanctionAuthority)
                            {
                                if (EmployeeEamilId != string.Empty)
                                {
                                    message.To.Add(new MailAddress(EmployeeEamilId));//employee
                                }
                                if (strEmailIdReportingTo != string.Empty)
                                {
                                    message.CC.Add(new MailAddress(strEmailIdReportingTo));//reporting to person
                                }
                            }
                            if (Session["loginEmailId"].ToString() == strEmailIdReportingTo)
                            {
                                if (EmployeeEamilId != string.Empty)
                                {
                                    message.To.Add(new MailAddress(EmployeeEamilId));//employee
                                }
                            }
                            if (Session["loginEmailId"].ToString() != strEmailIdSanctionAuthority && Session["loginEmailId"].ToString() != strEmailIdReportingTo)
                            {
                                if (EmployeeEamilId != string.Empty)
                                {
                                    message.To.Add(new MailAddress(EmployeeEamilId));//employee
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
                                message.To.Add(new MailAddress(EmployeeEamilId));//employee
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
                            message.To.Add(new MailAddress(EmployeeEamilId));//employee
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
                        message.To.Add(new MailAddress(EmployeeEamilId));//employee
                    }
                }
            }

            // strStatusCode keeps the English status for the link rule below. Status is replaced
            // with the localized caption for the subject and body.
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
            // Subject layout: localized prefix, " - ", from date, " | ", employee code id, " - ",
            // name, " | ", localized status.
            message.Subject = rm.GetString("email_YourLeaveApplicationFor", ci)  +" - "+lblFromDate.Text+" | "+ emp_code_id + " - " + EmployeeName + " | " + Status;
            // Each Replace works on the result of the one before. Placeholders missing from the
            // template are simply left out. <<lblreason>> always gets the English word "Reason".
            message.Body = emailHtml.Replace("<<lblLeaveApplicationForm>>",rm.GetString("email_LeaveApplicationForm", ci));
            message.Body = message.Body.Replace("<<lblEmployeeId>>", rm.GetString("email_EmployeeId", ci));
            message.Body = message.Body.Replace("<<EmployeeId>>", emp_code_id);
            message.Body = message.Body.Replace("<<lblEmployeeName>>", rm.GetString("email_EmployeeName", ci));
            message.Body = message.Body.Replace("<<EmployeeName>>", EmployeeName);
            message.Body = message.Body.Replace("<<lblApplicationDate>>", rm.GetString("email_LeaveApplicationDate", ci));
            message.Body = message.Body.Replace("<<ApplicationDate>>", LeaveApplicationDate);
            message.Body = message.Body.Replace("<<lblLeaveType>>",rm.GetString("lbl_leavetype", ci));
            message.Body = message.Body.Replace("<<LeaveType>>", strLeaveType);
            message.Body = message.Body.Replace("<<lblLeaveDate>>", rm.GetString("email_LeaveDate", ci));
            message.Body = message.Body.Replace("<<lblFromDate>>", rm.GetString("email_FromDate", ci));
            message.Body = message.Body.Replace("<<FromDate>>", lblFromDate.Text);
            message.Body = message.Body.Replace("<<lblToDate>>", rm.GetString("email_ToDate", ci));
            message.Body = message.Body.Replace("<<ToDate>>", lblToDate.Text);
            message.Body = message.Body.Replace("<<lblSession>>", rm.GetString("email_Session", ci));
            message.Body = message.Body.Replace("<<FromSession>>", lblSessionFrom.Text);
            // The from-session and to-session labels reuse the from-date and to-date resource
            // texts.
            message.Body = message.Body.Replace("<<lblFromSession>>", rm.GetString("email_FromDate", ci));
            message.Body = message.Body.Replace("<<ToSession>>", lblSessionTo.Text);
            message.Body = message.Body.Replace("<<lblToSession>>", rm.GetString("email_ToDate", ci));
            message.Body = message.Body.Replace("<<lblNumberDaysApplied>>", rm.GetString("email_NumberOfDaysApplied", ci));
            message.Body = message.Body.Replace("<<NumberDaysApplied>>", NoOfDays);
            message.Body = message.Body.Replace("<<lblStatus>>", rm.GetString("email_Status", ci));
            message.Body = message.Body.Replace("<<Status>>", Status);
            message.Body = message.Body.Replace("<<lblreason>>", "Reason");
            message.Body = message.Body.Replace("<<reason>>", lblReason.Text); 
            message.Body = message.Body.Replace("<<lblRemarks>>", rm.GetString("email_Remarks", ci));
            message.Body = message.Body.Replace("<<Remarks>>", Remarks);
            // Forwarded or Pending mail gets an approval link back to this page. For example,
            // HostServerURL plus
            // "?LeaveApplication_Id=15&LevelId=2&Status=Forwarded&ApprovalType=Leave". For other
            // statuses, only that exact anchor markup is removed. Any other markup around
            // <<LinkData>> stays as it is.
            if (strStatusCode == "Forwarded" || strStatusCode == "Pending")
            {
                message.Body = message.Body.Replace("<<LinkData>>", Convert.ToString(Session["HostServerURL"]) + "?LeaveApplication_Id=" + Convert.ToString(LeaveApplication_Id) + "&LevelId=" + LevelID + "&Status=" + strStatusCode + "&ApprovalType=Leave");
            }
               else
            {
                String hplMyLeave = "<font face=\"Arial\" size=\"2\"><a href=\"<<LinkData>>\">Click here for approval</a></font>";
                message.Body = message.Body.Replace(hplMyLeave, string.Empty); 
            }
            objclscommon.SendMail(message);
        }
        catch
        {
            // The logged subject adds the to date and uses the localized status. The body holds
            // whatever had been built before the failure.
            checkEmail = false;
            objLeaveApplicationEventData.InsertLeaveApplicationDetailsInEmailTrigger(LeaveApplication_Id, strFrom, EmployeeEamilId, strEmailIdReportingTo, rm.GetString("email_YourLeaveApplicationFor", ci) + " - " + lblFromDate.Text + " - " + lblToDate.Text + " | " + Status, message.Body.ToString(), "","LeaveSanction");
        }
    }

    /// <summary>
    /// Sets the static captions from resources. Save and Back get two non-breaking spaces in front
    /// of their text.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Menu_Transactions_LeaveSanction", ci);
        lbl_Empid.Text = rm.GetString("email_EmployeeId", ci);
        lbl_LeaveType.Text = rm.GetString("lbl_leavetype", ci);

        lbl_EmpName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_FromDate.Text = rm.GetString("email_FromDate", ci);
        lbl_Todate.Text = rm.GetString("email_ToDate", ci);
        lbl_Reason.Text = rm.GetString("email_Reason", ci);
        lbl_Remarks.Text = rm.GetString("email_Remarks", ci);
        lbl_NoOfDays.Text = rm.GetString("LeaveSanction_NumberOfDays", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        rbApproved.Text = rm.GetString("btn_Approved", ci);
        rbForwarded.Text = rm.GetString("btn_Forwarded", ci);
        rbPending.Text = rm.GetString("btn_Pending", ci);
        rbRejected.Text = rm.GetString("btn_Reject", ci);

        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lbl_Status.Text = rm.GetString("email_Status", ci);
    }
    /// <summary>
    /// checkRights(248, group, "viewPrv") returning no rows means no view right. The menu and year
    /// labels are still built so the landing page has them, then the user is redirected.
    /// </summary>
    private void UserRights()
    {
        DataSet ds = new DataSet();
        Cls_CheckUser objCheckUser = new Cls_CheckUser();
        ds = objCheckUser.checkRights(248, Convert.ToInt32(Session["userGroup_Id"]), "viewPrv");
        if (ds.Tables[0].Rows.Count == 0)
        {
            loadMenu();
            LoadYear();
            objclscommon.menu("LeaveTransaction", "22");
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    /// <summary>
    /// Draws the conversation history as a table of time stamp, author and comment, one row per
    /// entry. The same values are copied into the local table dt. When there are no entries, the
    /// container is hidden.
    /// </summary>
    private void ControlCreation()
    {
        DataTable dt = new DataTable();
        dt.TableName = "dtReplyResend";
        DataColumn dcDate = new DataColumn("Date");
        DataColumn dcCommentsBy = new DataColumn("Comments By");
        DataColumn dcComments = new DataColumn("Comments");

        dt.Columns.Add(dcDate);
        dt.Columns.Add(dcCommentsBy);
        dt.Columns.Add(dcComments);

        // Tables[0] is read before the null and count checks below, so the conversation query must
        // return at least one table.
        dsLeaveConversation = objLeaveApplicationEventData.GetLeaveConversation(LeaveApplication_Id);

        if (dsLeaveConversation.Tables[0].Rows.Count > 0)
        {
            Table tbl = new Table();
         
            tbl.BorderWidth = 1;
            tbl.BorderColor = System.Drawing.Color.White;

            tbl.CellPadding = 5;
            tbl.CellSpacing = 0;
            tbl.CssClass = "table das-table1";
            tbl.Attributes.Add("border", "1");

            TableHeaderRow trHead = new TableHeaderRow();
            trHead.CssClass = "empheader";

            TableHeaderCell thTimeStamp = new TableHeaderCell();
            thTimeStamp.Text = rm.GetString("TerminalDataType_Date_And_Time", ci);
            thTimeStamp.HorizontalAlign = HorizontalAlign.Left;
            trHead.Cells.Add(thTimeStamp);

            TableHeaderCell thEmpName = new TableHeaderCell();
            thEmpName.Text = rm.GetString("leaveConversationHeading1", ci);
            thEmpName.HorizontalAlign = HorizontalAlign.Left;
            trHead.Cells.Add(thEmpName);

            TableHeaderCell thComments = new TableHeaderCell();
            thComments.Text = rm.GetString("leaveConversationHeading2", ci);
            thComments.HorizontalAlign = HorizontalAlign.Left;
            trHead.Cells.Add(thComments);

            tbl.Rows.Add(trHead);

            if (dsLeaveConversation != null)
            {
                if (dsLeaveConversation.Tables.Count > 0)
                {
                    if (dsLeaveConversation.Tables[0].Rows.Count > 0)
                    {
                        int count = 0;

                        foreach (DataRow dr in dsLeaveConversation.Tables[0].Rows)
                        {
                            DataRow drReplyResend = dt.NewRow();

                            TableRow tr = new TableRow();

                            TableCell tdTimeStamp = new TableCell();
                            Label lblTimeStamp = new Label();
                            tdTimeStamp.BorderWidth = 1;
                            tdTimeStamp.BorderColor = System.Drawing.Color.White;
                            tdTimeStamp.Width = 200;
                            // The time stamp is shown as the date in Session MDateFormat, then a
                            // space, then the time in Session MTimeFormat. Both session values
                            // must be set.
                            lblTimeStamp.Text = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                            drReplyResend["Date"] = Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MDateFormat"].ToString()) + " " + Convert.ToDateTime(dr["TimeStamp"]).ToString(Session["MTimeFormat"].ToString());
                            tdTimeStamp.Controls.Add(lblTimeStamp);
                            tr.Cells.Add(tdTimeStamp);

                            TableCell tdEmpName = new TableCell();
                            Label lblEmpName = new Label();
                            tdEmpName.BorderWidth = 1;
                            tdEmpName.BorderColor = System.Drawing.Color.White;
                            tdEmpName.Width = 200;
                            // GetEmployeeName is called twice per row, once for the label and once
                            // for the copy in dt.
                            lblEmpName.Text = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            drReplyResend["Comments By"] = objLeaveApplicationEventData.GetEmployeeName(Convert.ToInt32(dr["Emp_Id"].ToString()));
                            tdEmpName.Controls.Add(lblEmpName);
                            tr.Cells.Add(tdEmpName);

                            TableCell tdComments = new TableCell();
                            Label lblComments = new Label();
                            tdComments.BorderWidth = 1;
                            tdComments.BorderColor = System.Drawing.Color.White;
                            // Comments are HTML-encoded for display, while the copy in dt keeps
                            // the raw text.
                            lblComments.Text = HttpUtility.HtmlEncode(dr["Comments"].ToString());
                            drReplyResend["Comments"] = dr["Comments"].ToString();
                            tdComments.Controls.Add(lblComments);
                            tr.Cells.Add(tdComments);

                            tbl.Rows.Add(tr);

                            count++;

                            dt.Rows.Add(drReplyResend);
                        }
                    }
                }
            }

            divLeaveConversation.Controls.Add(tbl);
        }
        else
        {
            divLeaveConversation.Visible = false;
        }        
    }

    /// <summary>
    /// Despite its name, this reads the active year setting into session (id, from and to dates,
    /// SearchFromDate) and caches a display string "StartMonth StartYear - EndMonth EndYear" under
    /// ActiveYearSetting. With no setting, it caches an empty string and sets SearchFromDate to
    /// today in MDateFormat.
    /// </summary>
    protected void GenerateMenu()
    {
        cls_Common objCommon = new cls_Common();
        DataSet dsYearSetting = new DataSet();

        string strOptFromDate = string.Empty;
        string strStartYear = string.Empty;
        string strStartMonth = string.Empty;
        string strEndYear = string.Empty;
        string strEndMonth = string.Empty;

        dsYearSetting = objCommon.GetYearsetting();

        if (dsYearSetting.Tables[0].Rows.Count > 0)
        {
            Session["YearSettingsId"] = Convert.ToInt32(dsYearSetting.Tables[0].Rows[0]["YearSettings_Id"]);
            Session["YearSettingFromDate"] = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["YearSettingFromDate"]);
            Session["YearSettingToDate"] = Convert.ToString(dsYearSetting.Tables[0].Rows[0]["YearSettingToDate"]);
            strStartYear = dsYearSetting.Tables[0].Rows[0]["StartYear"].ToString();
            strStartMonth = dsYearSetting.Tables[0].Rows[0]["StartMonth"].ToString();
            strEndYear = dsYearSetting.Tables[0].Rows[0]["EndYear"].ToString();
            strEndMonth = dsYearSetting.Tables[0].Rows[0]["EndMonth"].ToString();
            Session["SearchFromDate"] = Convert.ToDateTime(dsYearSetting.Tables[0].Rows[0]["FromDate"]);

            strOptFromDate = strStartMonth + " " + strStartYear + " - " + strEndMonth + " " + strEndYear + "";

            string strcachepath;
            // The ASP.NET cache is shared by all sessions of the application, so this value is
            // global rather than per user.
            strcachepath = Convert.ToString(Cache["ActiveYearSetting"]);

            if (strcachepath == null || strcachepath == string.Empty)
            {
                // Sliding expiry equal to the session timeout in minutes. A timeout of 20 gives a
                // TimeSpan of 20 minutes. DateTime.MaxValue means no absolute expiry.
                TimeSpan CacheTimeout = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", strOptFromDate, null, DateTime.MaxValue,
                    CacheTimeout, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            }
            else
            {
                // The cached text is replaced only when the current setting gives a different
                // string.
                if (strOptFromDate != strcachepath)
                {
                    TimeSpan CacheTimeout = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
                    System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
                    System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", strOptFromDate, null, DateTime.MaxValue,
                        CacheTimeout, System.Web.Caching.CacheItemPriority.NotRemovable, null);
                }
            }
        }
        else
        {
            TimeSpan CacheTimeout = new TimeSpan(0, 0, System.Web.HttpContext.Current.Session.Timeout, 0, 0);
            System.Web.HttpContext.Current.Cache.Remove("ActiveYearSetting");
            System.Web.HttpContext.Current.Cache.Insert("ActiveYearSetting", "", null, DateTime.MaxValue,
                CacheTimeout, System.Web.Caching.CacheItemPriority.NotRemovable, null);
            Session["SearchFromDate"] = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            
        }
    }

    /// <summary>
    /// Shows the cached year range in the master page labels lblYear and lblYearData, shortening
    /// full month names to three letters. For example, "April Y - March Y" becomes "Apr Y - Mar Y".
    /// An empty cache clears lblYearData.
    /// </summary>
    private void LoadYear()
    {
        Label lblYear = (Label)Master.FindControl("lblYear");
        Label lblYearData = (Label)Master.FindControl("lblYearData");
   
        string strcachepath;
        // Convert.ToString turns a missing cache entry into an empty string, which takes the else
        // branch.
        strcachepath = Convert.ToString(Cache["ActiveYearSetting"]);

        if (strcachepath != null && strcachepath != "")
        {
            lblYear.Text = rm.GetString("Year", ci);
            lblYearData.Text = strcachepath;
            if (lblYearData.Text.Contains("January"))
            {
                lblYearData.Text = lblYearData.Text.Replace("January", "Jan");

            }
            if (lblYearData.Text.Contains("February"))
            {
                lblYearData.Text = lblYearData.Text.Replace("February", "Feb");
            }
            if (lblYearData.Text.Contains("March"))
            {
                lblYearData.Text = lblYearData.Text.Replace("March", "Mar");
            }
            if (lblYearData.Text.Contains("April"))
            {
                lblYearData.Text = lblYearData.Text.Replace("April", "Apr");
            }
            if (lblYearData.Text.Contains("May"))
            {
                lblYearData.Text = lblYearData.Text.Replace("May", "May");
            }
            if (lblYearData.Text.Contains("June"))
            {
                lblYearData.Text = lblYearData.Text.Replace("June", "Jun");
            }
            if (lblYearData.Text.Contains("July"))
            {
                lblYearData.Text = lblYearData.Text.Replace("July", "Jul");
            }
            if (lblYearData.Text.Contains("August"))
            {
                lblYearData.Text = lblYearData.Text.Replace("August", "Aug");
            }
            if (lblYearData.Text.Contains("September"))
            {
                lblYearData.Text = lblYearData.Text.Replace("September", "Sep");
            }
            if (lblYearData.Text.Contains("October"))
            {
                lblYearData.Text = lblYearData.Text.Replace("October", "Oct");
            }
            if (lblYearData.Text.Contains("November"))
            {
                lblYearData.Text = lblYearData.Text.Replace("November", "Nov");
            }
            if (lblYearData.Text.Contains("December"))
            {
                lblYearData.Text = lblYearData.Text.Replace("December", "Dec");
            }
        }
        else
        {
            lblYearData.Text = string.Empty;
        }
    }    
    #endregion    
}
