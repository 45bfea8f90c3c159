/*
 * Lists leave-permission records in a DevExpress grid with search, clear and add actions.
 * Page_Load sets up the localized resources, labels and client alert texts, then applies the
 * user's rights and picks one of two data sources by the employee's group. The chosen group is
 * kept in ViewState so that search and clear rebind the same source on postbacks. When each data
 * row is created, its time range is formatted and its status text is translated.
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
using DevExpress.Web;
using System.Resources;
using System.Threading;
using System.Globalization;

public partial class Transactions_TA_UI_Transactions_LeavePermission : Base.BasePage
{
    /// <summary>
    /// Data-access helper; here it is used only to look up the logged-in employee's group name.
    /// </summary>
    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    cls_Common objClassCommon = new cls_Common();

    /// <summary>
    /// Provides the add and modify privilege flags that Userrights reads for this page.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Both fields are set in Page_Load and reset in grv_Permission_HtmlRowCreated; LoadStrings,
    /// GetEmptyText and the search alerts read them, so those need Page_Load to have run first.
    /// </summary>
    private System.Resources.ResourceManager rm;
    private System.Globalization.CultureInfo ci;
    private string source_Language;

    /// <summary>
    /// Runs on every request. The steps are ordered: rm and ci must exist before LoadStrings, and
    /// the group must be in ViewState before the final visibility check reads it.
    /// </summary>
    protected override void Page_Load(object sender, System.EventArgs e)
    {
        base.Page_Load(sender, e);
        grv_Permission.Styles.CssFilePath = Convert.ToString(Session["GridCSS"]);

        string key ;

        if (!Page.IsPostBack)
        {
            CheckPages(0);
            objClassCommon.menu("PermissionTransaction", "23");
        }

        source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

        // The resource base name is the session's active language, so each language has its own
        // resource set in App_GlobalResources.
        rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        LoadStrings(ci);

        // Alert Message
        key = "";
        // The localized alert texts are passed to client script functions in one startup script;
        // each message is encoded as a JavaScript string literal.
        key = key + "<script language='javascript'>";
        // Each text is escaped with JavaScriptStringEncode so that a quote or line break in a
        // translation cannot end the single-quoted JavaScript literal early.
        key = key + "MaxLengthh('" + HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_MaximumLengthis", ci)) + "');";
        key = key + "SetAlertMessages('" + HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_FillDetails", ci)) + "','" + HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_FillFromToDate", ci))
                                         + "');";
        key = key + "SetAlertCheckDate('" + HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Validmonthdatefourdigit", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Validdatemonthfourdigit", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidyearentry", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidmonthentry", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invaliddateentry", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Entertime", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidvalueforhours", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidvalueforminites", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidtimeformat1", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_PleaseentervalidDateandTime", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_PleaseentervalidDateandTime", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidvalueforhours", ci)) + "','" +
                                     HttpUtility.JavaScriptStringEncode(rm.GetString("Alert_Invalidvalueforminites", ci)) + "');";
        key = key + "</script>";
        // The script registers under the key "SetAlertMessages" and runs once the page has loaded
        // in the browser.
        Page.RegisterStartupScript("SetAlertMessages", key);

        // Userrights may redirect away from the page, so any later steps run only for users who
        // have a rights row.
        Userrights();

        DataSet ds_EmpGroup = new DataSet();
        // The lookup uses the employee id in the session, which is 0 if that value is missing.
        ds_EmpGroup = objLeaveApplicationEventData.GetEmployeeGroupName(Convert.ToInt32(Session["EmpAutoId"]));

        if (ds_EmpGroup.Tables[0].Rows.Count > 0)
        {
            // The page takes the "SuperAdmin" path for the SuperAdmin group and also for any user
            // whose IndividualUsers flag is not "True". The result sets ObjectDataSource2 and
            // shows every column.
            if (ds_EmpGroup.Tables[0].Rows[0]["GroupName"].ToString() == "SuperAdmin" || Convert.ToString(Session["IndividualUsers"]) != "True")
            {
                grv_Permission.DataSourceID = "";
                grv_Permission.DataSourceID = ObjectDataSource2.ID;
                ViewState["GroupName"] = "SuperAdmin";
            }
            else
            {
                grv_Permission.DataSourceID = ObjectDataSource1.ID;

                // Columns 2 to 4 have the employee id, employee name and level name captions, so
                // they are hidden on the single-employee view.
                grv_Permission.Columns[2].Visible = false;
                grv_Permission.Columns[3].Visible = false;
                grv_Permission.Columns[4].Visible = false;
                ViewState["GroupName"] = "Normal";
            }

        }
        else
        {
            // If no group row is found, the page uses the restricted "Normal" setup.
            grv_Permission.DataSourceID = ObjectDataSource1.ID;

            grv_Permission.Columns[2].Visible = false;
            grv_Permission.Columns[3].Visible = false;
            grv_Permission.Columns[4].Visible = false;
            ViewState["GroupName"] = "Normal";
        }


        if (!Page.IsPostBack)
        {
            // Stored in a hidden field so that client script can read the input date format.
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
            btn_Add.Focus();
        }

        if (ViewState["GroupName"] == "Normal")
        {
            trSwipeCardNo.Visible = false;
            trEmployeeDetails.Visible = false;
        }
    }


    // Assigning Language to Labels from Language Xml.
    #region Load Language

    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //Header

        lbl_Header.Text = rm.GetString("Menu_Transactions_Permission", ci);

        //Labels
        lbl_EmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        // Each caption comes from the resource set in rm, using the current thread culture passed
        // in as ci.
        lbl_EmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("ShiftExchange_DateRange", ci);
        lblPermissionStartDate.Text = rm.GetString("email_FromDate", ci);
        lblPermissionEndDate.Text = rm.GetString("email_ToDate", ci);

        //Button

        btn_Search.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Search", ci);
        // The two leading non-breaking spaces give a small gap before each button caption.
        btn_Clear.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Clear", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);

        //Grid

        grv_Permission.Columns[1].Caption = rm.GetString("LeaveApplication_LeaveApplicationDate", ci);
        // Column indexes must match the order of the grid columns in the markup; the same indexes
        // are used in Page_Load and Userrights.
        grv_Permission.Columns[2].Caption = rm.GetString("email_EmployeeId", ci);
        grv_Permission.Columns[3].Caption = rm.GetString("email_EmployeeName", ci);
        grv_Permission.Columns[4].Caption = rm.GetString("LevelDetails_LevelName", ci);
        grv_Permission.Columns[5].Caption = rm.GetString("Report_Duration", ci);
        grv_Permission.Columns[6].Caption = rm.GetString("email_Status", ci);
        grv_Permission.Columns[7].Caption = rm.GetString("email_Reason", ci);
        grv_Permission.Columns[8].Caption = rm.GetString("email_Remarks", ci);



        lblEmpSwipe.Text = rm.GetString("TerminalDataType_Card_No", ci);

        lblFilter.Text = rm.GetString("lblFilter", ci);
    }
    #endregion

    // Grid to Restore Default after some Function
    private void grid_RestoreDefault()
    {
        // Clears every filter box and goes back to the first page. It then rebinds the grid to the
        // group's data source so that the full unfiltered list shows again.
        txt_EmpName.Text = string.Empty;
        txtEmployeeId.Text = string.Empty;
        txtPermissionStartDate.Text = string.Empty;
        txtPermissionEndDate.Text = string.Empty;
        txtSwipeCard.Text = string.Empty;
        grv_Permission.PageIndex = 0;

        if (ViewState["GroupName"].ToString() == "SuperAdmin")
        {
            grv_Permission.DataSourceID = ObjectDataSource2.ID;
        }
        else
        {
            grv_Permission.DataSourceID = ObjectDataSource1.ID;
        }
    }

    // User Rights

    #region User Rights

    private void Userrights()
    {
        // Rights are looked up for page id 23, the same id that is passed to the menu call in
        // Page_Load, and for the session's user group.
        ds_Checkuser = objCheckUser.checkRights(23, Convert.ToInt32(Session["userGroup_Id"]), "");
        if (ds_Checkuser.Tables[0].Rows.Count > 0)
        {
            // A privilege counts only when its value is non-null and equal to 1. A null or any
            // other value hides the control.
            if ((ds_Checkuser.Tables[0].Rows[0]["addPrv"] != DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["addPrv"]) == 1))
            {
                btn_Add.Visible = true;
            }
            else
            {
                btn_Add.Visible = false;
            }

            if ((ds_Checkuser.Tables[0].Rows[0]["modifyPrv"] != DBNull.Value) && (Convert.ToInt32(ds_Checkuser.Tables[0].Rows[0]["modifyPrv"]) == 1))
            {
                // Column 11 holds the modify action, so it shows only for users who have the
                // modify privilege.
                grv_Permission.Columns[11].Visible = true;
            }
            else
            {
                grv_Permission.Columns[11].Visible = false;
            }
        }
        else
        {
            // If no rights row exists, the user is sent to the landing page.
            Response.Redirect("TransactionLandingPage.aspx");
        }
    }

    #endregion
    /// <summary>
    /// Checks the filter inputs and chooses whether the grid is bound. The data sources read the
    /// text boxes themselves, so this method only rebinds the grid or clears its binding.
    /// </summary>
    private void FillGrid_Search()
    {
        // The trimmed values are written back to the boxes, so the data sources filter on the
        // trimmed text.
        string empname = txt_EmpName.Text.Trim(); txt_EmpName.Text = empname;
        string empid = txtEmployeeId.Text.Trim(); txtEmployeeId.Text = empid;
        string startdate = txtPermissionStartDate.Text;
        string enddate = txtPermissionEndDate.Text;
        string mdateformat = Session["MDateFormat"].ToString();
        // The dates are converted from the session's display format before they are tested for
        // emptiness and compared.
        startdate = objClassCommon.DateConvertion(mdateformat, startdate);
        enddate = objClassCommon.DateConvertion(mdateformat, enddate);
        bool chk_search = true;
        String StrCardNo = "";

        // Single quotes are doubled; here the value is used only in the all-empty test.
        StrCardNo = txtSwipeCard.Text.ToString().Trim().Replace("'", "''");

        // For a "SuperAdmin" user with every filter empty, the grid is unbound and nothing is
        // listed.
        if (empname == string.Empty && empid == string.Empty && startdate == string.Empty && enddate == string.Empty && StrCardNo == string.Empty
            && ViewState["GroupName"].ToString() == "SuperAdmin")
        {
            grv_Permission.DataSourceID = "";
        }
        else
        {
            if ((startdate == string.Empty) && (enddate == string.Empty))
            {
                chk_search = false;
            }
            else
                if ((startdate != string.Empty) && (enddate != string.Empty))
                {
                    // The dates are compared without the time part. For example, a From date one
                    // day after the To date shows the alert and leaves the grid unbound.
                    if (Convert.ToDateTime(enddate).Date < Convert.ToDateTime(startdate).Date)
                    {
                        Message(rm.GetString("Alert_FromDateLessThanToDate", ci));

                        grv_Permission.DataSourceID = "";

                        return;
                    }
                    chk_search = false;
                }
                else
                {
                    // If only one of the two dates is filled in, the grid is unbound without any
                    // message.
                    grv_Permission.DataSourceID = "";
                    return;
                }

            if (chk_search == true)
            {
                grid_RestoreDefault();
            }
            else
            {
                // Clears any earlier error and goes back to page 0, so the filtered results start
                // from their first page.
                lbl_Error.Text = string.Empty;
                grv_Permission.PageIndex = 0;

                if (ViewState["GroupName"].ToString() == "SuperAdmin")
                {
                    grv_Permission.DataSourceID = ObjectDataSource2.ID;
                }
                else
                {
                    grv_Permission.DataSourceID = ObjectDataSource1.ID;
                }
            }
        }
    }


    /// <summary>
    /// Runs as an event handler for a Label and sets its text to the localized "no records"
    /// message; it uses the rm and ci that Page_Load set.
    /// </summary>
    public void GetEmptyText(Object sender, EventArgs e)
    {
        System.Web.UI.WebControls.Label objEmpty = (System.Web.UI.WebControls.Label)sender;
        objEmpty.Text = rm.GetString("Alert_Norecordsfound", ci);
    }


    protected void btn_Add_Click(object sender, System.EventArgs e)
    {
        // Adding happens on a separate page, so this one only navigates there.
        Response.Redirect("TA_UI_Transactions_LeavePermissionAdd.aspx");
    }

    protected void btn_Clear_Click(object sender, System.EventArgs e)
    {
        // Clearing also removes any date-validation error text.
        grid_RestoreDefault();
        lbl_Error.Text = string.Empty;
    }

    protected void btn_Search_Click(object sender, System.EventArgs e)
    {
        System.Threading.Thread.Sleep(100);
        FillGrid_Search();
    }

    /// <summary>
    /// Runs for each grid row. Only data rows are changed: the time range is written into a cell
    /// and the status label is translated.
    /// </summary>
    protected void grv_Permission_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        base.Page_Load(sender, e);

        if (e.RowType == GridViewRowType.Data)
        {
            source_Language = Convert.ToString(Session["Session_ActiveLanguage"]);

            // The resource manager is rebuilt from the session language so that the status text
            // matches the language the page was loaded in.
            rm = new System.Resources.ResourceManager(source_Language, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;

            // Date Format
            string DateValued = ((object)e.GetValue("Permission_ToTime")).ToString();
            
            string DateValuen = Convert.ToString(e.GetValue("Permission_FromTime"));

            System.Web.UI.WebControls.Label lbl_AppDate = (System.Web.UI.WebControls.Label)grv_Permission.FindRowCellTemplateControl(e.VisibleIndex, null, "AppDate");

            // The end shows only the time, while the start shows date and time. With MTimeFormat
            // "HH:mm", a permission from 10:00 to 11:30 becomes "<start date>&nbsp;10:00 To
            // 11:30".
            string valued = DateTime.Parse(DateValued).ToString(Session["MTimeFormat"].ToString());
            string valuen = DateTime.Parse(DateValuen).ToString(Session["MDateFormat"].ToString()) + "&nbsp;" + DateTime.Parse(DateValuen).ToString(Session["MTimeFormat"].ToString());

            valued = valuen + " To " + valued;

            // Both branches place the text in the same way. Cell 1 is used when IndividualUsers is
            // "True", and cell 4 otherwise.
            if ((Convert.ToString(Session["UserGroupName"]) == "SuperAdmin") || (Convert.ToString(Session["HasSpecialRights"]) == "True"))
            {
                if (Convert.ToString(Session["IndividualUsers"]) == "True")
                {
                    e.Row.Cells[1].Text = valued;

                    e.Row.Cells[1].Style.Add("color", "#5D5D5D");
                }
                else
                {
                    e.Row.Cells[4].Text = valued;

                    e.Row.Cells[4].Style.Add("color", "#5D5D5D");
                }
            }
            else
            {
                if (Convert.ToString(Session["IndividualUsers"]) == "True")
                {
                    e.Row.Cells[1].Text = valued;

                    e.Row.Cells[1].Style.Add("color", "#5D5D5D");
                }
                else
                {
                    e.Row.Cells[4].Text = valued;

                    e.Row.Cells[4].Style.Add("color", "#5D5D5D");
                }

            }

            System.Web.UI.WebControls.Label lbl_Status = (System.Web.UI.WebControls.Label)grv_Permission.FindRowCellTemplateControl(e.VisibleIndex, null, "lbl_Status");

            // Only the four known statuses are translated; any other text is shown unchanged.
            if (lbl_Status.Text == "Approved")
            {
                lbl_Status.Text = rm.GetString("btn_Approved", ci);
            }
            else if (lbl_Status.Text == "Forwarded")
            {
                lbl_Status.Text = rm.GetString("btn_Forwarded", ci);
            }
            else if (lbl_Status.Text == "Pending")
            {
                lbl_Status.Text = rm.GetString("btn_Pending", ci);
            }
            else if (lbl_Status.Text == "Rejected")
            {
                lbl_Status.Text = rm.GetString("btn_Reject", ci);
            }
        }
    }


}
