/*
 * Lists manual compensation entries in a DevExpress grid and lets the user search, go to the add
 * page, edit or delete an entry. Page_Load runs on every request: it loads localized captions and
 * client alert texts, applies privilege-based visibility through UserRights, and binds the grid to
 * one of two object data sources chosen from the user's group. Edit and delete share one gate:
 * ViewDetails loads the entry into ViewState, the company's approval setting is read, and the
 * entry status plus session rights decide whether to go on. A successful delete sends a
 * notification through SendMail and reloads the page by client script.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Web.Profile;
using DevExpress.Web;

public partial class Transactions_TA_UI_Transactions_ManualCompensationEntry : Base.BasePage
{
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Filled by UserRights with the privilege row for this page; only the first row of its first
    /// table is read.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();
    /// <summary>
    /// Created anew in every Page_Load, because fields do not survive between requests; every
    /// handler that builds a message depends on Page_Load having run first in the same request.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Shared data object for group lookup, entry details, mapping check, delete and employee
    /// details; the edit and delete handlers hide it with a local of another type only for the
    /// approval-settings call.
    /// </summary>
    LeaveApplicationEventData objEmployeeEventData = new LeaveApplicationEventData();
    DataSet dsEmployeeDetails = new DataSet();
    Email_Triggering ObjEmailTrigger = new Email_Triggering();
    DataSet dsCompensation = new DataSet();
    cls_Common objClassCommon = new cls_Common();
    DataTable dt = new DataTable();

    //Sending Email - For updated records
    string strEmpFirstName, strEmpLastName, strEmailIdSanctioningAuthority, strEmailIdReportingTo,
       strEmployeeCodeId, strEmployeeName, strlevelName, strEmailID, gstrDateFormat, FromDate, Todate;
    /// <summary>
    /// Along with the string fields above, these are per-request fields; SendMail fills the name
    /// and address fields before it hands them to the mail call.
    /// </summary>
    DateTime dtFromDate, dtToDate;
    String source_Language;
    /// <summary>
    /// Set from the clicked link's CommandName by the edit or delete handler, then read by
    /// ViewDetails, checkCompOffEntry and the delete call within that same request.
    /// </summary>
    int CompoffID;
    /// <summary>
    /// Starts true and is overwritten only when SendMail finds an employee row, so a delete whose
    /// employee details come back empty still shows the plain success message.
    /// </summary>
    bool blnCheckEmail = true;
    /// <summary>
    /// Set by ViewDetails from the entry row; it is also copied into ViewState, and the ViewState
    /// copy is what GetCompanyId and SendMail read.
    /// </summary>
    int iEmployeeID = 0;
    //-------------------------------------------------
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The base page's load logic runs before anything here that uses the session.
        base.Page_Load(sender, e);
        // The grid stylesheet path comes from the session on every request, not only on the first
        // load.
        gvCompensationList.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        // The rights check and menu setup run only on the first GET; both use the same page id
        // that UserRights later passes to checkRights.
        if (!(Page.IsPostBack))
        {
            CheckPages(clsUserRights.View); // Checking user rights for View
            objClassCommon.menu("OverTime", "254");
        }
        //Creating Instance for Resource file...
        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource set's name is the session language string, loaded from the
        // App_GlobalResources assembly; every later GetString call depends on this instance.
        rm = new ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        //Setting the Title for the Page...
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // LoadStrings must come after rm and ci are set, because it reads every caption through
        // them.
        LoadStrings(ci);
        // Passes the session's date format to client script through a hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        // Builds one startup script that hands the localized alert texts to client functions, so
        // client-side checks show messages in the active language; the texts are inserted as they
        // are, inside single quotes.
        String sScript;
        sScript = "";
        sScript += "<script language='javascript'>";
        sScript = sScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        sScript = sScript + "SetAlertMessages('" + rm.GetString("Alert_FillDetails", ci) + "','" + rm.GetString("Alert_FillFromToDate", ci) + "');";
        sScript = sScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        sScript += "</script>";
        // The key "SetAlertMessages" registers this script only once per response.
        Page.RegisterStartupScript("SetAlertMessages", sScript);
        // Runs on every request, postbacks included, so the button and column visibility is
        // applied afresh each time.
        UserRights();

        dsCompensation = new DataSet();
        // Looks up the group of the logged-in employee, given by Session["EmpAutoId"], to choose
        // between the full list and the restricted one.
        dsCompensation = objEmployeeEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));
        if (dsCompensation.Tables[0].Rows.Count > 0)
        {
            // The full list is chosen when the group is SuperAdmin or when the session flag
            // IndividualUsers is anything but "True", including when it is missing; for example,
            // group "Manager" with IndividualUsers "False" still gets ObjectDataSource1.
            if (Convert.ToString(dsCompensation.Tables[0].Rows[0]["GroupName"]) == "SuperAdmin" || (Convert.ToString(Session["IndividualUsers"]) != "True"))
            {
                gvCompensationList.DataSourceID = "";
                gvCompensationList.DataSourceID = ObjectDataSource1.ID;
                // ViewState["GroupName"] records which branch ran; it is checked below to hide the
                // admin block.
                ViewState["GroupName"] = "SuperAdmin";
            }
            else
            {
                // The restricted list uses the second source and hides columns 1 to 3, which
                // LoadStrings labels as employee id, employee name and level name.
                gvCompensationList.DataSourceID = ObjectDataSource2.ID;
                gvCompensationList.Columns[1].Visible = false;
                gvCompensationList.Columns[2].Visible = false;
                gvCompensationList.Columns[3].Visible = false;
                ViewState["GroupName"] = "Normal";
            }
        }
        else
        {
            // With no group row the user is treated as Normal, the same as the restricted branch
            // above.
            gvCompensationList.DataSourceID = ObjectDataSource2.ID;
            gvCompensationList.Columns[1].Visible = false;
            gvCompensationList.Columns[2].Visible = false;
            gvCompensationList.Columns[3].Visible = false;
            ViewState["GroupName"] = "Normal";
        }
        if (Convert.ToString(ViewState["GroupName"]) == "Normal")
        {
            // Normal users never see the admin filter block.
            divAdmin.Visible = false;
        }
    }
    /// <summary>
    /// Maps the four privilege flags of the first rights row to the add button and grid columns 8,
    /// 9 and 10. A flag counts only when it is not DBNull and converts to 1; any other value hides
    /// the control.
    /// </summary>
    private void UserRights()
    {
        // Rights are looked up by page id and the session's user group id.
        ds_Checkuser = objCheckUser.checkRights(254, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            if ((ds_Checkuser.Tables[0].Rows[0]["addPrv"] != System.DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1)))
            {
                btn_Add.Visible = true;
            }
            else
            {
                btn_Add.Visible = false;
            }

            if ((ds_Checkuser.Tables[0].Rows[0]["viewPrv"] != System.DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["viewPrv"]) == 1)))
            {
                gvCompensationList.Columns[8].Visible = true;
            }
            else
            {
                gvCompensationList.Columns[8].Visible = false;
            }

            if ((ds_Checkuser.Tables[0].Rows[0]["ModifyPrv"] != System.DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["ModifyPrv"]) == 1)))
            {
                gvCompensationList.Columns[9].Visible = true;
            }
            else
            {
                gvCompensationList.Columns[9].Visible = false;
            }

            if ((ds_Checkuser.Tables[0].Rows[0]["deletePrv"] != System.DBNull.Value && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["deletePrv"]) == 1)))
            {
                gvCompensationList.Columns[10].Visible = true;
            }
            else
            {
                gvCompensationList.Columns[10].Visible = false;
            }

        }
        else
        {
            // With no rights row the user is sent to the transaction landing page; by default
            // Response.Redirect ends the current response here.
            Response.Redirect("TransactionLandingPage.aspx");
        }
  
    }

    #region "Methods"
    /// <summary>
    /// Sets the header, labels, button texts and the captions of grid columns 0 to 8 from the
    /// resource set, using the culture passed in. The button texts start with two non-breaking
    /// spaces.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_CompensationEntry", ci);
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblStartDate.Text = rm.GetString("email_FromDate", ci);
        lblEndDate.Text = rm.GetString("email_ToDate", ci);
        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);

        gvCompensationList.Columns[0].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);  //0
        gvCompensationList.Columns[1].Caption = rm.GetString("email_EmployeeId", ci);//1
        gvCompensationList.Columns[2].Caption = rm.GetString("email_EmployeeName", ci);  //2
        gvCompensationList.Columns[3].Caption = rm.GetString("LevelDetails_LevelName", ci);  //3
        gvCompensationList.Columns[4].Caption = rm.GetString("lbl_DateofDuty", ci); //4
        gvCompensationList.Columns[5].Caption = rm.GetString("lbl_Dayworked", ci); //5
        gvCompensationList.Columns[6].Caption = rm.GetString("lbl_ExtraWorkedHrs", ci); //6
        gvCompensationList.Columns[7].Caption = rm.GetString("email_Status", ci); //7
        gvCompensationList.Columns[8].Caption = rm.GetString("email_Reason", ci); //8
    }

    /// <summary>
    /// Sort direction kept in ViewState so it survives postbacks; the first read stores and returns
    /// Ascending.
    /// </summary>
    public SortDirection gridviewsortdirection
    {
        get
        {
            if (ViewState["sortdirection"] == null)
                ViewState["sortdirection"] = SortDirection.Ascending;
            return (SortDirection)ViewState["sortdirection"];
        }
        set { ViewState["sortdirection"] = value; }
    }
    /// <summary>
    /// Sorts the table kept in ViewState["Compensation"] and binds the grid to it. The sort string
    /// is the expression, a space and the direction, so ("FromDate", "DESC") gives "FromDate DESC".
    /// </summary>
    public void sortgridview(string sortexpression, string direction)
    {
        DataTable dt = new DataTable();
        dt = (DataTable)ViewState["Compensation"];
        DataView dv = new DataView(dt);
        dv.Sort = sortexpression + " " + direction;
        // The sorted copy replaces the stored table, so the next sort starts from the order just
        // shown.
        ViewState["Compensation"] = dv.ToTable();
        // Setting DataSource directly binds the grid to this view for the current request.
        gvCompensationList.DataSource = dv;
        gvCompensationList.DataBind();
    }
    #endregion
    #region "Events"
    /// <summary>
    /// Opens the separate add page; nothing on this page is saved first.
    /// </summary>
    protected void btn_Add_Click(object sender, EventArgs e)
    {
        Response.Redirect("../Transactions/TA_UI_Transactions_ManualCompensationEntry_Add.aspx");
    }

    /// <summary>
    /// Clears only the search inputs; the grid keeps its current source and rows.
    /// </summary>
    protected void btn_Clear_Click(object sender, EventArgs e)
    {
        txtEmployeeId.Text = string.Empty;
        txt_EmpName.Text = string.Empty;
        txtStartDate.Text = "";
        txtEndDate.Text = string.Empty;
        txtSwipeCard.Text = string.Empty;
    }
    protected void btn_Search_Click(object sender, EventArgs e)
    {
        LoadGrid();
    }
    /// <summary>
    /// Edit handler. The clicked link carries the entry id in CommandName, the employee id in
    /// ValidationGroup and the employee name in CommandArgument.
    /// </summary>
    protected void EditLinkButton_Click(object sender, EventArgs e)
    {
        LinkButton btnEdit = sender as LinkButton;
        CompoffID = Convert.ToInt32(btnEdit.CommandName);
        // ViewDetails must run before the checks below, since it fills ViewState["iEmployeeID"]
        // and ViewState["StatusOfApplication"], which they read.
        ViewDetails();
        ViewState["EmpID"] = btnEdit.ValidationGroup.ToString();
        ViewState["EmpName"] = btnEdit.CommandArgument;
        string strApproval = string.Empty;
        DataSet AddPwd = new DataSet();

        int iIsPageValid;
        // Only when the license check returns 1 are the company's approval settings consulted; any
        // other result treats approval as not required.
        iIsPageValid = objClassCommon.CheckPageExistsInLicense(228);
        if (iIsPageValid == 1)
        {
            int iOrgId;
            // The company id comes from the employee id that ViewDetails stored in ViewState.
            iOrgId = GetCompanyId(System.Convert.ToInt32(ViewState["iEmployeeID"]));
            DataSet dsApprovalSettings = new DataSet();
            ShiftEvenData objEmployeeEventData = new ShiftEvenData();
            dsApprovalSettings = objEmployeeEventData.SelectApprovalSettings(iOrgId);
            // Approval is marked not required only when the first settings row has Approval false.
            // A null dataset or one with no tables leaves strApproval empty, so the entry is
            // handled as if approval were required.
            if (dsApprovalSettings != null)
            {
                if (dsApprovalSettings.Tables.Count > 0)
                {
                    if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]))
                        {
                            strApproval = "ApprovalNotRequired";
                        }
                    }
                    else
                    {
                        // A settings table with no rows stops the edit with a localized message.
                        Message(rm.GetString("Msg_ApprovalSettings", ci));
                        return;
                    }
                }
            }
        }
        else
        {
            strApproval = "ApprovalNotRequired";
        }

        // Rejected entries can be edited only by a SuperAdmin or a user with special rights, and
        // only when IndividualUsers is not "True"; everyone else gets an alert.
        if (ViewState["StatusOfApplication"].ToString() == "Rejected")
        {
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                if ((Convert.ToString(Session["IndividualUsers"]) == "True"))
                    this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_RejectedCompoffApplicationCannotbeModify", ci) + "');</script>");
                else
                    checkCompOffEntry();
            }
            else
                this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_RejectedCompoffApplicationCannotbeModify", ci) + "');</script>");
        }
        else if (ViewState["StatusOfApplication"].ToString() == "Pending" || strApproval == "ApprovalNotRequired")
        {
            checkCompOffEntry();
        }
        else
        {
            // Any other status under required approval uses the same admin-only rule as Rejected,
            // with its own alert text; for example, an approved entry opened by an ordinary user
            // only shows the alert.
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                if ((Convert.ToString(Session["IndividualUsers"]) == "True"))
                    this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_CannotEditthisrecorddComp", ci) + "');</script>");
                else
                    checkCompOffEntry();
            }
            else
                this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_CannotEditthisrecorddComp", ci) + "');</script>");
        }
    }
    /// <summary>
    /// Checks whether the entry in CompoffID may still be edited: a first cell of "1" redirects to
    /// the edit page with the id in the query string, "Availed" shows an alert and reloads this
    /// page, and any other value does nothing.
    /// </summary>
    private void checkCompOffEntry()
    {
        DataSet DS = new DataSet();
        DS = objEmployeeEventData.CheckCompensationMapped(CompoffID);
        string script;
        if (DS.Tables[0].Rows[0][0].ToString() == "1")
        {
            // The redirect ends the response by default, so nothing after it runs.
            Response.Redirect("../Transactions/TA_UI_Transactions_ManualCompensationEntry_Edit.aspx?CoffId=" + Convert.ToString(CompoffID));
        }
        else if (DS.Tables[0].Rows[0][0].ToString() == "Availed")
        {
            script = "";
            script += "<script language='javascript'>";
            script = script + "alert('" + rm.GetString("Alert_ComoffEntryisalreadyMappedwithLeave", ci) + "');";
            script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
            script += "</script>";
            // The same script key is used by every reload alert on this page, so only the first
            // one registered in a request is emitted.
            this.Page.RegisterStartupScript("AlertPAdd65507866", script);
        }
    }
    /// <summary>
    /// Runs on Search: converts the two date boxes with the session's date format and checks the
    /// range.
    /// </summary>
    private void LoadGrid()
    {
        string strFromDate, strToDate;
        Boolean blnDatePassed = true;
        string strDateFormat = Convert.ToString(Session["MDateFormat"]);
        // DateConvertion is given the session format and the raw text; an empty result counts as
        // no date.
        strFromDate = objClassCommon.DateConvertion(strDateFormat, Convert.ToString(txtStartDate.Text));
        strToDate = objClassCommon.DateConvertion(strDateFormat, Convert.ToString(txtEndDate.Text));
        String strswipe = "";
        // The swipe-card text is trimmed and its single quotes doubled, the usual escaping for a
        // SQL string literal.
        strswipe = Convert.ToString(txtSwipeCard.Text).Trim().Replace("'", "''");

        // When only one of the two dates is given, neither branch matches and no message is shown.
        if ((strFromDate == string.Empty) && (strToDate == string.Empty))
        {
            blnDatePassed = false;
        }
        else if ((strFromDate != string.Empty) && (strToDate != string.Empty))
        {
            // Only the date parts are compared. For example, from 10 and to 5 of the same month
            // gives the message and unbinds the grid by clearing DataSourceID before returning.
            if (Convert.ToDateTime(strToDate).Date < Convert.ToDateTime(strFromDate).Date)
            {
                Message(rm.GetString("Alert_FromDateLessThanToDate"));
                gvCompensationList.DataSourceID = "";
                return;
            }
            else
            {
                blnDatePassed = false;
            }
        }
    }
    /// <summary>
    /// Delete handler with the same link fields and approval gate as the edit handler. In each
    /// allowed branch it calls DeletedCompensationEntrybyID and reads the first cell: "1" means
    /// deleted, so a mail is sent and a success alert reloads the page; "Availed" means the entry
    /// is already used against leave and only an alert is shown.
    /// </summary>
    protected void btn_delete_Click_1(object sender, EventArgs e)
    {

        string strApproval = string.Empty;
        DataSet AddPwd = new DataSet();

        LinkButton btndelete = sender as LinkButton;
        CompoffID = Convert.ToInt32(btndelete.CommandName);
        // ViewDetails has to run before the delete, because SendMail reads the entry's dates,
        // times, type, hours and reason from the ViewState it fills.
        ViewDetails();
        ViewState["EmpID"] = btndelete.ValidationGroup.ToString();
        ViewState["EmpName"] = btndelete.CommandArgument;

        int iIsPageValid;
        iIsPageValid = objClassCommon.CheckPageExistsInLicense(228);
        if (iIsPageValid == 1)
        {
            int iOrgId;
            iOrgId = GetCompanyId(System.Convert.ToInt32(ViewState["iEmployeeID"]));

            DataSet dsApprovalSettings = new DataSet();
            ShiftEvenData objEmployeeEventData = new ShiftEvenData();
            dsApprovalSettings = objEmployeeEventData.SelectApprovalSettings(iOrgId);
            if (dsApprovalSettings != null)
            {
                if (dsApprovalSettings.Tables.Count > 0)
                {
                    if (dsApprovalSettings.Tables[0].Rows.Count > 0)
                    {
                        if (!Convert.ToBoolean(dsApprovalSettings.Tables[0].Rows[0]["Approval"]))
                        {
                            strApproval = "ApprovalNotRequired";
                        }
                    }
                    else
                    {
                        // A settings table with no rows stops the delete before anything is
                        // removed.
                        Message(rm.GetString("Msg_ApprovalSettings", ci));
                        return;
                    }
                }
            }
        }

        else
        {
            strApproval = "ApprovalNotRequired";
        }
        
        // Rejected entries can be deleted only by a SuperAdmin or special-rights user whose
        // IndividualUsers flag is not "True".
        if (ViewState["StatusOfApplication"].ToString() == "Rejected")
        {
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                if ((Convert.ToString(Session["IndividualUsers"]) == "True"))
                    this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_RejectedCompoffApplicationCannotbeDeleted", ci) + "');</script>");
                else
                {
                    DataSet DS = new DataSet();
                    DS = objEmployeeEventData.DeletedCompensationEntrybyID(CompoffID);
                    String script;
                    if (DS.Tables[0].Rows[0][0].ToString() == "1")
                    {
                        // The mail goes out only after the delete reports "1", and its result
                        // decides which success text is shown.
                        SendMail();
                        if (blnCheckEmail == true)
                        {
                            script = "";
                            script += "<script language='javascript'>";
                            script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfully", ci) + "');";
                            script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            script += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                        }
                        else
                        {
                            script = "";
                            script += "<script language='javascript'>";
                            script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfullyEmailNotSend", ci) + "');";
                            script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            script += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                        }
                    }
                    else if (DS.Tables[0].Rows[0][0].ToString() == "Availed")
                    {
                        script = "";
                        script += "<script language='javascript'>";
                        script = script + "alert('" + rm.GetString("Alert_ComoffEntryisalreadyMappedwithLeave", ci) + "');";
                        script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                        script += "</script>";
                        this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                    }
                }
            }
            else
                this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_RejectedCompoffApplicationCannotbeDeleted", ci) + "');</script>");
        }
        else if (ViewState["StatusOfApplication"].ToString() == "Pending" || strApproval == "ApprovalNotRequired")
        {
            DataSet DS = new DataSet();
            DS = objEmployeeEventData.DeletedCompensationEntrybyID(CompoffID);
            String script;
            if (DS.Tables[0].Rows[0][0].ToString() == "1")
            {
                // The success alert changes to the not-sent text when SendMail sets blnCheckEmail
                // to false.
                SendMail();
                if (blnCheckEmail == true)
                {
                    script = "";
                    script += "<script language='javascript'>";
                    script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfully", ci) + "');";
                    script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                    script += "</script>";
                    this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                }
                else
                {
                    script = "";
                    script += "<script language='javascript'>";
                    script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfullyEmailNotSend", ci) + "');";
                    script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                    script += "</script>";
                    this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                }
            }
            else if (DS.Tables[0].Rows[0][0].ToString() == "Availed")
            {
                script = "";
                script += "<script language='javascript'>";
                script = script + "alert('" + rm.GetString("Alert_ComoffEntryisalreadyMappedwithLeave", ci) + "');";
                script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                script += "</script>";
                this.Page.RegisterStartupScript("AlertPAdd65507866", script);

            }
        }
        else
        {
            // Other statuses under required approval follow the admin-only rule used for Rejected
            // entries.
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                if ((Convert.ToString(Session["IndividualUsers"]) == "True"))
                    this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_CannotdeletethisrecorddComp", ci) + "');</script>");
                else
                {
                    DataSet DS = new DataSet();
                    DS = objEmployeeEventData.DeletedCompensationEntrybyID(CompoffID);
                    String script;
                    if (DS.Tables[0].Rows[0][0].ToString() == "1")
                    {
                        // The same delete-then-mail sequence as the branches above, shown to
                        // admins for entries in other statuses.
                        SendMail();
                        if (blnCheckEmail == true)
                        {
                            script = "";
                            script += "<script language='javascript'>";
                            script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfully", ci) + "');";
                            script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            script += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                        }
                        else
                        {
                            script = "";
                            script += "<script language='javascript'>";
                            script = script + "alert('" + rm.GetString("Alert_CompoffCreditentrydeleteSuccessfullyEmailNotSend", ci) + "');";
                            script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                            script += "</script>";
                            this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                        }
                    }
                    else if (DS.Tables[0].Rows[0][0].ToString() == "Availed")
                    {
                        script = "";
                        script += "<script language='javascript'>";
                        script = script + "alert('" + rm.GetString("Alert_ComoffEntryisalreadyMappedwithLeave", ci) + "');";
                        script += "location.replace('TA_UI_Transactions_ManualCompensationEntry.aspx');";
                        script += "</script>";
                        this.Page.RegisterStartupScript("AlertPAdd65507866", script);
                    }
                }
            }
            else
                this.Page.RegisterStartupScript("statusalert", "<script language='javascript'>alert('" + rm.GetString("Alert_CannotdeletethisrecorddComp", ci) + "');</script>");
        }
    }

    /// <summary>
    /// Loads one entry by CompoffID and copies its fields into ViewState for the gate checks and
    /// the mail. Only the first row is read; Rows[0] on an empty table throws.
    /// </summary>
    public void ViewDetails()
    {
        DataSet DS = new DataSet();
        DS = objEmployeeEventData.SelectCompensationDatabyid(CompoffID);
        iEmployeeID = Convert.ToInt32(DS.Tables[0].Rows[0]["E_Employee_Id"]);
        // Session["MDateFormat"] is read with ToString, so a missing session value throws here.
        gstrDateFormat = this.Session["MDateFormat"].ToString();
        ViewState["iEmployeeID"] = iEmployeeID.ToString();
        // StatusOfApplication and CompStatus both hold Comp_Status; the handlers test the first
        // against "Rejected" and "Pending".
        ViewState["StatusOfApplication"] = DS.Tables[0].Rows[0]["Comp_Status"].ToString();
        ViewState["Emp_Code_ID"] = DS.Tables[0].Rows[0]["Employee_Id"].ToString();
        ViewState["strComDate"] = DS.Tables[0].Rows[0]["FromDate"].ToString();
        ViewState["strAppDate"] = DS.Tables[0].Rows[0]["ApplicationDate"].ToString();
        ViewState["CompType"] = DS.Tables[0].Rows[0]["DayWorked"].ToString();
        ViewState["CompIntime"] = DS.Tables[0].Rows[0]["InTime"].ToString();
        ViewState["CompOuttime"] = DS.Tables[0].Rows[0]["OutTime"].ToString();
        ViewState["CompWorkedHrs"] = DS.Tables[0].Rows[0]["WorkedHours"].ToString();
        ViewState["CompStatus"] = DS.Tables[0].Rows[0]["Comp_Status"].ToString();
        ViewState["CompReason"] = DS.Tables[0].Rows[0]["Reason"].ToString();
       
    }

    protected void gvCompensationList_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
    }
    /// <summary>
    /// Reads the employee's details by the id in ViewState and sends the delete notification,
    /// storing the mail call's result in blnCheckEmail. With no table or no row, nothing is sent
    /// and blnCheckEmail keeps its value.
    /// </summary>
    public void SendMail()
    {
        dsEmployeeDetails = objEmployeeEventData.GetEmployeeDetails(Convert.ToInt32(ViewState["iEmployeeID"]));
        if (dsEmployeeDetails.Tables.Count > 0)
        {
            if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
            {
                // The reporting-to and approval-authority addresses are set only when the column
                // is not DBNull; otherwise those fields keep their earlier values, which are null
                // on a fresh request.
                if (dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"] != System.DBNull.Value)
                {
                    strEmailIdReportingTo = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ReportingToEmailID"]);
                }
                if (dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"] != System.DBNull.Value)
                {
                    strEmailIdSanctioningAuthority = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["ApprovalAuthorityEmailID"]);
                }

                strEmpFirstName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_FirstName"]);
                strEmpLastName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_LastName"]);

                strEmployeeCodeId = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                // The display name is first name, a space and last name, so an empty last name
                // leaves a trailing space.
                strEmployeeName = strEmpFirstName + " " + strEmpLastName;
                strlevelName = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["levelName"]);
                strEmailID = Convert.ToString(dsEmployeeDetails.Tables[0].Rows[0]["EmailId"]);

                // The entry's application date, date, in and out times, day type, hours and reason
                // come from the ViewState that ViewDetails filled, along with the fixed arguments
                // "Delete" and "Add".
                blnCheckEmail = ObjEmailTrigger.SendMailCompOff(strEmailID, strEmailIdReportingTo, strEmailIdSanctioningAuthority,
                    strEmployeeCodeId, strEmployeeName, Convert.ToString(ViewState["strAppDate"]), Convert.ToString(ViewState["strComDate"]),
                    Convert.ToString(ViewState["CompIntime"]), Convert.ToString(ViewState["CompOuttime"]),
                    Convert.ToString(ViewState["CompType"]),
                    Convert.ToString(ViewState["CompWorkedHrs"]), Convert.ToString(ViewState["CompReason"]), "Delete", strlevelName, "Add");
            }
        }
    }

    #endregion
}
