/*
 * Assigns one leave policy to a batch of employees and writes the resulting leave entitlements.
 * Page_Load reads the active year setting into strfrom, strto and intYearSettingsId and checks
 * rights. On a first load it also empties the user's temporary employee list unless
 * Session["CheckRecordsAddInPopUP"] is set, and the grid shows that list. btn_Save_Click validates
 * the dates, reads the list and, if some employees already hold a policy, asks the browser to
 * confirm. The confirmation clicks Save again with PolicyExistsEmployees filled in. Each remaining
 * employee gets a start date adjusted for joining and goes through GroupPolicyYearly or
 * GroupPolicyMonthly, which share the LeaveTypeId, Maxdays and MonthN arrays.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Reflection;

public partial class TA_UI_Transactions_GroupLeavePolicy : Base.BasePage
{
    #region Variable Initialization

    /// <summary>
    /// Data-access object for monthly policy headers, monthly closure lookups and the latest closed
    /// month of the organisation.
    /// </summary>
    MonthlyLeaveClosureEventData objMonthlyLeaveClosure = new MonthlyLeaveClosureEventData();
    EmployeeEventData objEmployee = new EmployeeEventData();
    LeaveEventData objLeave = new LeaveEventData();
    
    GroupPolicyAllocationEventData objGroupPolicyAllocation = new GroupPolicyAllocationEventData();
    cls_Common objcls_Common = new cls_Common();
    YearSettingsEventData objYearsetting = new YearSettingsEventData();
    /// <summary>
    /// A second instance of the same type; only GroupPolicyYearly uses it, to clear the user's
    /// temporary employee list after each employee is processed.
    /// </summary>
    GroupPolicyAllocationEventData obj = new GroupPolicyAllocationEventData();
    DataSet ds_Empdetails = new DataSet();
    /// <summary>
    /// Shared by btn_Save_Click and FillEmployee. Each assigns it a fresh result from
    /// SelectEmployeeDetails before reading it.
    /// </summary>
    DataSet ds = new DataSet();
    /// <summary>
    /// Working copy of the selected employees during a save. Rows for employees the user chose not
    /// to replace are removed from it before allocation.
    /// </summary>
    DataTable dtEmpDetails = new DataTable();
    /// <summary>
    /// Running count of selected employees who already hold a policy, increased once per "Exists"
    /// status during a save.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// Set by GetcompanyId from the organisation level in Session["currentSession"]. It stays 0
    /// when that session value is missing or empty.
    /// </summary>
    private int companyId = 0;
    int[] months = new int[120];
    /// <summary>
    /// Starts false. It picks GroupPolicyMonthly over GroupPolicyYearly in the save loop and turns
    /// on the monthly-closure check in GroupPolicyValidation.
    /// </summary>
    bool IsMonthly = false;
    /// <summary>
    /// Raw from and to strings of the active year setting. Page fields do not survive a postback,
    /// so Page_Load fills them again on every request before the validation and reset code reads
    /// them.
    /// </summary>
    string strfrom = string.Empty;
    string strto = string.Empty;
    string strScript = string.Empty;
    #endregion

    #region User Defined Variable
    /// <summary>
    /// Culture and resource manager set in Page_Load. Every localized message and label on the page
    /// is read through them.
    /// </summary>
    CultureInfo ci;
    ResourceManager rm;
    /// <summary>
    /// Year bounds built by parsing "StartMonth StartYear" and "EndMonth EndYear" text from the
    /// year setting row.
    /// </summary>
    DateTime YearStart;
    DateTime YearEnd;
    int gintUserId;
    int intYearSettingsId;
    /// <summary>
    /// Parallel arrays indexed by the position of a leave type in the policy detail table. Index j
    /// in the closure loops refers to the same leave type that was inserted at position j.
    /// </summary>
    int[] LeaveTypeId;
    /// <summary>
    /// Prorated yearly entitlement per leave type, filled by GroupPolicyYearly in the same order as
    /// LeaveTypeId.
    /// </summary>
    decimal[] Maxdays;
    string gstrDateFormat;
    /// <summary>
    /// Per-month quotas per leave type from the policy's Month1..Month12 columns. GetMonthQuota
    /// reads them by calendar month number.
    /// </summary>
    float[] Month1, Month2, Month3, Month4, Month5, Month6, Month7, Month8, Month9, Month10, Month11, Month12;
    #endregion

    #region Page Events

    /// <summary>
    /// Runs on every request: it sets up localization and client alert texts, checks rights, and
    /// reloads the active year setting. On a first load it also prepares the employee list and the
    /// policy dropdown.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        #region Directive

        // The base page setup runs before anything on this page reads the session or the controls.
        base.Page_Load(sender, e);
        // Clears the error label so a message from an earlier postback is not shown again.
        lblError.Text = string.Empty;
        btn_Add.Focus();
        #endregion

        #region Resource Blocking

        string strCookieName;
        // The active language name from the session is used as the resource base name inside
        // App_GlobalResources, so each language maps to its own resource set.
        strCookieName = Convert.ToString(Session["Session_ActiveLanguage"]);
        System.Reflection.Assembly thisExe;
        thisExe = System.Reflection.Assembly.Load("App_GlobalResources");
        rm = new ResourceManager(strCookieName, thisExe);
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Must come after rm and ci are assigned, because every label text is read through them.
        LoadStrings(ci);


        //----------Set Messages in Java Script variable----
        string strScript = "";
        // Hands the localized alert texts to the client functions SetAlertMessages and
        // SetAlertCheckDate, so client-side date and time validation shows them in the user's
        // language.
        strScript += "<script language='javascript'>";
        strScript += "SetAlertMessages('" + rm.GetString("Alert_SelectLeavePolicy", ci) + "');";
        strScript += "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry", ci) + "','" + rm.GetString("Alert_Invalidmonthentry", ci) + "','" + rm.GetString("Alert_Invaliddateentry", ci) + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','" + rm.GetString("Alert_Entertime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "','" + rm.GetString("Alert_Invalidtimeformat1", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','" + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','" + rm.GetString("Alert_Invalidvalueforhours", ci) + "','" + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";
        strScript += "</script>";

        // Registered under the key "SetAlertMessages" so it is emitted once per page render.
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // Exposes the user's input date format to client script through a hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

        if (!IsPostBack)
        {
            // Menu id "108" matches the rights id that UserRights checks.
            objcls_Common.menu("LeaveTransaction", "108");
        }

        #endregion
        // Runs before the year setting is read, so users without rights get the redirect alert
        // even when a year setting exists.
        UserRights();
        // The logged-in employee's id keys the temporary selection table. The session value must
        // hold an integer text for int.Parse to succeed.
        gintUserId = int.Parse(Convert.ToString(Session["EmpAutoID"]));
        //--------------Default Dates-------------------
        DataSet ds = objYearsetting.GetActiveYearSettings();
        // With no result table or no active year-setting row, the user is alerted and sent to the
        // year setting page.
        if (ds.Tables.Count > 0)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                strfrom = Convert.ToString(ds.Tables[0].Rows[0]["YearSettingFromDate"]);
                strto = Convert.ToString(ds.Tables[0].Rows[0]["YearSettingToDate"]);

                DateTime dtfrom = Convert.ToDateTime(strfrom);
                DateTime dtto = Convert.ToDateTime(strto);

                // Client-side policy date bounds, joined by '*' as "from*to" in short date format.
                hdf_PolVal.Value = dtfrom.ToShortDateString() + "*" + dtto.ToShortDateString();
                intYearSettingsId = Convert.ToInt32(ds.Tables[0].Rows[0]["YearSettings_Id"]);
                // Parses text such as the start month name followed by the year into a DateTime
                // that falls on the first day of that month.
                YearStart = Convert.ToDateTime(Convert.ToString(ds.Tables[0].Rows[0]["StartMonth"]) + " " + Convert.ToString(ds.Tables[0].Rows[0]["StartYear"]));
                YearEnd = Convert.ToDateTime(Convert.ToString(ds.Tables[0].Rows[0]["EndMonth"]) + " " + Convert.ToString(ds.Tables[0].Rows[0]["EndYear"]));

                if (!IsPostBack)
                {
                    // Defaults the date boxes to the year bounds only on the first load, so dates
                    // typed by the user survive postbacks.
                    txt_StartDate.Text = System.Convert.ToDateTime(strfrom).ToString(Session["MDateFormat"].ToString());
                    txt_ToDate.Text = System.Convert.ToDateTime(strto).ToString(Session["MDateFormat"].ToString());
                }
            }
            else
            {
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript += "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertYearSetting", strScript);
            }
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript += "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertYearSetting", strScript);
        }

        if (!IsPostBack)
        {
            // Set when the page is reloaded after employees were added, so the temporary list is
            // kept and the flag is reset. Otherwise the page starts with an empty list.
            if (Session["CheckRecordsAddInPopUP"] != null)
            {
                Session["CheckRecordsAddInPopUP"] = null;
            }
            else
            {
                // Clears this user's temporary employee selection table so a new batch starts
                // empty.
                objGroupPolicyAllocation.DeleteEmpNameGroupPolicy(gintUserId);//empty the temp table
                Session["EmpDetails"] = null;
                Session["currentSession"] = null;


            }
            // FillEmployee binds the grid first because FillLeavePolicyddl checks the grid row
            // count when a policy name is kept in the session.
            FillEmployee();
            FillLeavePolicyddl();
            GetcompanyId();
            // fill the ddl list with active session
            ddl_LeavePolicy.SelectedIndex = ddl_LeavePolicy.Items.IndexOf(ddl_LeavePolicy.Items.FindByText(Convert.ToString(Session["GPLeavePolicy"])));
        }
    }

    /// <summary>
    /// Registers a confirm dialog that lists employees who already have a policy. Either answer
    /// writes 'true' or 'cancel' into PolicyExistsEmployees and clicks Save, so btn_Save_Click runs
    /// a second time with the user's choice.
    /// </summary>
    private void AddJavascriptCode(string AllocatedEmployees)
    {


        // The employee id list is passed through JavaScriptStringEncode so quotes in the ids
        // cannot end the JavaScript string literal early.
        String strScript = " objHiddenField = document.getElementById('" + PolicyExistsEmployees.ClientID + "'); objSubmit = document.getElementById('" + btn_Save.ClientID + "'); if(confirm('" + rm.GetString("GroupLeavePolicyExists", ci) + " " + HttpUtility.JavaScriptStringEncode(AllocatedEmployees) + ",Do You want to replace?') == true){ objHiddenField.value = 'true'; objSubmit.click();}else { objHiddenField.value = 'cancel'; objSubmit.click();}";

        // ScriptManager registration works for both async and full postbacks. The final true makes
        // it wrap the code in script tags.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "confirm1", strScript, true);

    }
    /// <summary>
    /// Allocates the selected policy to every employee in the temporary list. Across two requests
    /// it first detects existing allocations and asks the user, then applies the answer by keeping
    /// or dropping those employees before writing entitlements.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        try
        {
            // This is null when the page has no ScriptManager. The success and failure alerts
            // below pick their registration method from it.
            ScriptManager scr = ScriptManager.GetCurrent(Page);
            cls_Common objcommon = new cls_Common();
            if (GroupPolicyValidation() != false)
            {

                lblError.Text = string.Empty;
                string PolicyToDate = string.Empty;
                string PolicyStartDate = string.Empty;
                string status;
                gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
                // Widens the entered range to whole months, e.g. a start typed on the 15th becomes
                // the 1st of that month and the end becomes the last day of its month. Both are
                // kept as "MM/dd/yyyy" text.
                PolicyStartDate = GetFirstDayOfMonth(Convert.ToDateTime(objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text))).ToString("MM/dd/yyyy");
                PolicyToDate = GetTheLastDayOfMonth(Convert.ToDateTime(objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text))).ToString("MM/dd/yyyy");

                // Reloads the current selection from the temporary table and keeps a copy in the
                // session.
                ds = objGroupPolicyAllocation.SelectEmployeeDetails(gintUserId);
                dtEmpDetails = ds.Tables[0];
                Session["dtEmpDetails"] = dtEmpDetails;
                string exitsEmployees = string.Empty;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Looks up each selected employee by EmpID. Those reported "Exists" have their
                    // display EmployeeId added to a comma-separated list, e.g. "E1,E2".
                    status = objGroupPolicyAllocation.dsSelectPolicyAllocatedEmployeeDetails(Convert.ToInt32(ds.Tables[0].Rows[i]["EmpID"]));

                    if (status == "Exists")
                    {
                        if (exitsEmployees == string.Empty)
                        {
                            exitsEmployees = ds.Tables[0].Rows[i]["EmployeeId"].ToString();
                            count = count + 1;
                        }
                        else
                        {
                            exitsEmployees = exitsEmployees + ',' + ds.Tables[0].Rows[i]["EmployeeId"].ToString();
                            count = count + 1;
                        }

                    }
                }

                // On the first click the hidden field is empty, so the confirm dialog is
                // registered and the save stops. The second request arrives with 'true' or
                // 'cancel'.
                if (exitsEmployees != string.Empty)
                {
                    //pop to enable the employees to which leave policy will be allocated
                    if (PolicyExistsEmployees.Value == string.Empty)
                    {
                        AddJavascriptCode(exitsEmployees);
                        return;
                    }
                }

                //if yes to allocate the new policy exist to the employee depending upon the employeeid
                if (PolicyExistsEmployees.Value == "true")
                {
                }
                //if no to allocate the new policy exist to the employee depending upon the employeeid
                else if (PolicyExistsEmployees.Value == "cancel")
                {

                    // On 'cancel', every employee in the existing-policy list is dropped from
                    // dtEmpDetails. With 'true' no rows are removed, so those employees get the
                    // new policy as well.
                    string[] arrOrgID = new string[count];
                    arrOrgID = this.commaStringToArray(exitsEmployees);
                    for (int k = 0; k < arrOrgID.Length; k++)
                    {
                        // Single quotes are doubled because the id is embedded in a DataTable
                        // filter string literal.
                        DataRow[] drArray = dtEmpDetails.Select("EmployeeId='" + Convert.ToString(arrOrgID[k]).Replace("'", "''") + "'");
                        if (drArray.Length > 0)
                        {
                            // Walks backwards so removing a row does not shift the indexes of rows
                            // still to be checked.
                            for (int n = dtEmpDetails.Rows.Count - 1; n >= 0; n--)
                            {
                                if (Convert.ToString(dtEmpDetails.Rows[n]["EmployeeId"]) == Convert.ToString(arrOrgID[k]))
                                {
                                    DataRow ObjDr = dtEmpDetails.Rows[n];
                                    dtEmpDetails.Rows.Remove(ObjDr);
                                }
                            }
                        }
                    }
                }


                // When every selected employee was dropped, nothing is allocated and the "not
                // allocated" alert is shown instead.
                if (dtEmpDetails.Rows.Count > 0)
                {

                    for (int k = 0; k < dtEmpDetails.Rows.Count; k++)
                    {

                        int _MinEmpID = 0, _GroupLevelId = 0;
                        DateTime policyStrtDt;
                        // The policy starts at the chosen start unless the employee joined later.
                        // A joiner's start is the first of the month after joining, unless joining
                        // was on the 1st. Example: policy from 1 April, joined 10 June gives 1
                        // July; joined 1 June gives 1 June.
                        if (System.Convert.ToDateTime(PolicyStartDate) >= System.Convert.ToDateTime(dtEmpDetails.Rows[k]["DateOfJoining"].ToString()))
                        {
                            policyStrtDt = System.Convert.ToDateTime(PolicyStartDate);
                        }
                        else
                        {
                            policyStrtDt = GetFirstDayOfMonth(Convert.ToDateTime(dtEmpDetails.Rows[k]["DateOfJoining"].ToString()));
                            if (policyStrtDt == Convert.ToDateTime(dtEmpDetails.Rows[k]["DateOfJoining"].ToString()))
                            {
                                policyStrtDt = policyStrtDt;
                            }
                            else
                            {
                                policyStrtDt = policyStrtDt.AddMonths(1);
                            }

                        }
                        // EmpID is the internal employee key and LevelId is the organisation
                        // level, both passed on to the closure records.
                        _MinEmpID = Convert.ToInt32(dtEmpDetails.Rows[k]["EmpID"].ToString());
                        _GroupLevelId = Convert.ToInt32(dtEmpDetails.Rows[k]["LevelId"].ToString());
                        if (IsMonthly)
                        {
                            GroupPolicyMonthly(_MinEmpID, policyStrtDt, PolicyToDate, gintUserId, intYearSettingsId, _GroupLevelId);
                        }
                        else
                        {
                            GroupPolicyYearly(_MinEmpID, policyStrtDt, PolicyToDate, gintUserId, intYearSettingsId, _GroupLevelId);
                        }
                    }


                    // Async postbacks need ScriptManager registration, because scripts registered
                    // through ClientScript are not returned in a partial-page update.
                    if (scr != null && scr.IsInAsyncPostBack)
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_LeavePolicyassignedsucessfully", ci) + "');", true);
                    else
                        Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "Alert", "alert('" + rm.GetString("Alert_LeavePolicyassignedsucessfully", ci) + "');", true);

                    // Resets the form to its defaults after a successful allocation.
                    ddl_LeavePolicy.SelectedIndex = 0;
                    // Clearing the hidden field means the next save asks again about existing
                    // allocations.
                    PolicyExistsEmployees.Value = string.Empty;
                    txt_StartDate.Text = System.Convert.ToDateTime(strfrom).ToString(Session["MDateFormat"].ToString());
                    txt_ToDate.Text = System.Convert.ToDateTime(strto).ToString(Session["MDateFormat"].ToString());
                    grv_Employees.DataSource = null;
                    grv_Employees.DataBind();
                    grv_Employees.Visible = false;
                    lblLeavePolicy.Text = "";

                }
                else
                {
                    // Reached when no employees remain after the removals. The form is reset just
                    // as after a success.
                    if (scr != null && scr.IsInAsyncPostBack)
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString("Alert_PolicyNotAllocated", ci) + "');", true);
                    else
                        Page.ClientScript.RegisterStartupScript(this.Page.GetType(), "Alert", "alert('" + rm.GetString("Alert_PolicyNotAllocated", ci) + "');", true);

                    ddl_LeavePolicy.SelectedIndex = 0;
                    txt_StartDate.Text = System.Convert.ToDateTime(strfrom).ToString(Session["MDateFormat"].ToString());
                    txt_ToDate.Text = System.Convert.ToDateTime(strto).ToString(Session["MDateFormat"].ToString());
                    grv_Employees.DataSource = null;
                    grv_Employees.DataBind();
                    grv_Employees.Visible = false;
                    lblLeavePolicy.Text = "";
                }
            }
        }
        catch (Exception ex)
        {
            // Rethrows to the caller; no local handling happens here.
            throw ex;
        }
    }

    /// <summary>
    /// Discards the batch: it forgets the session policy name and deletes the user's temporary
    /// employee rows. It then resets dates, grid, label and dropdown to their defaults.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Session["GPLeavePolicy"] = null;
        objGroupPolicyAllocation.DeleteEmpNameGroupPolicy(gintUserId);
        txt_StartDate.Text = System.Convert.ToDateTime(strfrom).ToString(Session["MDateFormat"].ToString());
        txt_ToDate.Text = System.Convert.ToDateTime(strto).ToString(Session["MDateFormat"].ToString());
        Session["EmpDetails"] = null;
        grv_Employees.DataSource = null;
        grv_Employees.DataBind();
        grv_Employees.Visible = false;
        lblLeavePolicy.Text = "";
        ddl_LeavePolicy.SelectedIndex=0;
    }

    /// <summary>
    /// Deletes the clicked employee from the temporary table using the ids held in the row's
    /// labels, then rebinds the grid from that table.
    /// </summary>
    protected void grv_Employees_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        Label lbl_EmpAutoId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_EmpAutoId");
        Label lbl_LoginEmpId = (Label)grv_Employees.Rows[e.RowIndex].FindControl("lbl_LoginEmployeeId");

        objGroupPolicyAllocation.DeleteEmpDetails(Convert.ToInt32(lbl_EmpAutoId.Text), Convert.ToInt32(lbl_LoginEmpId.Text));

          FillEmployee();
    }

    /// <summary>
    /// The grid is rebound from the temporary table after the page index changes, since the grid's
    /// data is not kept between requests.
    /// </summary>
    protected void grv_Employees_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        grv_Employees.PageIndex = e.NewPageIndex;
        FillEmployee();
    }
    #endregion

    #region User Defined Functions

    /// <summary>
    /// Binds the grid to the current user's temporary employee selection.
    /// </summary>
    private void FillEmployee()
    {
        // Copies the current organisation session value into "previousCompanyId" before the grid
        // is refreshed.
        Session["previousCompanyId"] = Session["currentSession"];

        ds = objGroupPolicyAllocation.SelectEmployeeDetails(gintUserId);
        

        // Both branches bind the same dataset, so an empty result shows an empty grid.
        if (ds != null && ds.Tables[0].Rows.Count > 0)
        {
            grv_Employees.DataSource = ds;
            grv_Employees.DataBind();
        }
        else
        {
            grv_Employees.DataSource = ds;
            grv_Employees.DataBind();
        }
    }

    /// <summary>
    /// Fills every static label, button and column header from resources. The column indexes 2 to 4
    /// follow the grid's column layout.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("Transaction_LeavePolicyAllocation_Header", ci);
        lbl_SelectedEmployees.Text = rm.GetString("ShiftAllocation_SelectedEmployees", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        grv_Employees.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employees.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);
        grv_Employees.Columns[4].HeaderText = rm.GetString("EmployeeMaster_DateOfJoining", ci);

        lbl_ScheduleTo.Text = rm.GetString("OnDuty_OutDate", ci);
        lbl_ScheduleFrom.Text = rm.GetString("OnDuty_InDate", ci);
        lbl_PolicyName1.Text = rm.GetString("Employee_LeavePolicy", ci);
        // Item 0 is the placeholder entry. Resetting SelectedIndex to 0 elsewhere returns the
        // dropdown to it.
        ddl_LeavePolicy.Items[0].Text = rm.GetString("Select", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblSelectEmployee.Text = rm.GetString("Shift_SelectEmployee", ci);
    }

    /// <summary>
    /// With a policy name kept in Session["GPLeavePolicy"] and employees in the grid, only that
    /// name is added and shown in lblLeavePolicy. Otherwise the dropdown is filled with all leave
    /// policies by name and id.
    /// </summary>
    private void FillLeavePolicyddl()
    {
        if (Session["GPLeavePolicy"] != (object)string.Empty && Session["GPLeavePolicy"] != null)
        {
            if(grv_Employees.Rows.Count>0)
            {
                lblLeavePolicy.Text = Convert.ToString(Session["GPLeavePolicy"]);
                ddl_LeavePolicy.Items.Add(Convert.ToString(Session["GPLeavePolicy"]));
            }
        }
        else
        {
            DataSet dsleavePolicy = new DataSet();
            dsleavePolicy = objLeave.SelectAllLeavePolicy(string.Empty);

            if (dsleavePolicy != null)
            {
                if (dsleavePolicy.Tables[0].Rows.Count > 0)
                {
                    ddl_LeavePolicy.DataSource = dsleavePolicy;
                    ddl_LeavePolicy.DataTextField = "PolicyName";
                    ddl_LeavePolicy.DataValueField = "Policy_Id";
                    ddl_LeavePolicy.DataBind();
                }
                dsleavePolicy.Dispose();

                // Adds a title attribute to each option so the full policy name shows as a tooltip
                // when it is cut off.
                foreach (ListItem myItem in ddl_LeavePolicy.Items)
                {
                    myItem.Attributes.Add("title", myItem.Text);
                }
            }
        }
        // Clears "GroupLeavePolicyAvailable" every time the dropdown is filled.
        Session["GroupLeavePolicyAvailable"] = null;
    }

    //function to validate the entry
    private Boolean GroupPolicyValidation()
    {
        // Checks, in order: employees selected, both dates present and at least 10 characters,
        // start not before the year start, end not after the year end, start month not after end
        // month, and in monthly mode the closed-month rule. The first failure shows its alert and
        // returns false.
        try
        {
            cls_Common objcommon = new cls_Common();
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);

            if (grv_Employees.Rows.Count == 0)
            {
                Message(rm.GetString("Alert_ClickAddButtontoselectEmployees", ci));
                btn_Add.Focus();
                return false;
            }
            if (txt_StartDate.Text == "")
            {
                Message(rm.GetString("Alert_PolicyFromDatecannotbeEmpty", ci));
                txt_StartDate.Focus();
                return false;
            }
            if (txt_ToDate.Text == "")
            {
                Message(rm.GetString("Msg_PolicyToDatecannotbeEmpty", ci));
                txt_ToDate.Focus();
                return false;
            }
            // A typed date shorter than 10 characters is rejected before any conversion is tried.
            if (txt_StartDate.Text.Length < 10)
            {
                Message(rm.GetString("Msg_InvalidPolicyFromDate", ci));
                txt_StartDate.Focus();
                return false;
            }
            // The typed start is converted from the user's format and compared with the raw
            // year-setting from date.
            if (Convert.ToDateTime(objcommon.DateConvertion(gstrDateFormat, txt_StartDate.Text)) < Convert.ToDateTime(strfrom))
            {
                Message(rm.GetString("Alert_PolicyFromDatebemoreLessthanyearstart", ci));
                txt_StartDate.Focus();
                return false;
            }
            if (txt_ToDate.Text.Length < 10)
            {
                Message(rm.GetString("Msg_InvalidPolicyToDate", ci));
                txt_ToDate.Focus();
                return false;
            }
            if (Convert.ToDateTime(objcommon.DateConvertion(gstrDateFormat, txt_ToDate.Text)) > Convert.ToDateTime(strto))
            {
                Message(rm.GetString("Msg_PolicyToDatecannotbemorethanyearend", ci));
                txt_StartDate.Focus();
                return false;
            }

            string PolStartDateMMDDYY, PolEndDateMMDDYY;
            // Both dates are snapped to whole months before comparing, so a start and end in the
            // same month always pass the order check.
            PolStartDateMMDDYY = GetFirstDayOfMonth(System.Convert.ToDateTime(objcommon.DateConvertion(gstrDateFormat, txt_StartDate.Text))).ToString("MM/dd/yyyy");
            PolEndDateMMDDYY = GetTheLastDayOfMonth(System.Convert.ToDateTime(objcommon.DateConvertion(gstrDateFormat, txt_ToDate.Text))).ToString("MM/dd/yyyy");

            DateTime PolStartDate1 = DateTime.Parse(PolStartDateMMDDYY);
            DateTime PolEndDate1 = DateTime.Parse(PolEndDateMMDDYY);
            // CompareTo gives a negative value only when the end month is before the start month.
            int compare1 = PolEndDate1.CompareTo(PolStartDate1);

            if (compare1 < 0)
                    {
                        Message(rm.GetString("Msg_PolicyFromDateshouldbelesserthanthePolicyToDate", ci));
                        txt_ToDate.Focus();
                        return false;
                    }

            // In monthly mode the widened start date must not equal the organisation's most recent
            // closed month.
            if (IsMonthly)
            {
                DataSet dsMonthlyClosure = new DataSet();
                GetcompanyId();
                dsMonthlyClosure = objMonthlyLeaveClosure.SelectMaximunClosedMonthForOrg(companyId);
                if (dsMonthlyClosure != null && dsMonthlyClosure.Tables.Count > 0)
                {
                    if (dsMonthlyClosure.Tables[0].Rows.Count > 0)
                    {
                        DateTime dtClosedDate = Convert.ToDateTime(dsMonthlyClosure.Tables[0].Rows[0]["MonthClosure_Month"]);
                        // The closed month from MonthClosure_Month is compared for exact DateTime
                        // equality with the first-of-month start.
                        if (PolStartDate1 == dtClosedDate)
                        {
                            Message(rm.GetString("Msg_StartDatecannontbeamonthlyclosedDate", ci));
                            txt_ToDate.Focus();
                            return false;
                        }
                    }
                }
            }


            return true;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// Shows a browser alert through ScriptManager under the key "Alert". The false argument means
    /// the script tags are written here by hand.
    /// </summary>
    private void Message(string messageContent)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript += "alert('" + messageContent + "');";
        strScript += " </script>";

        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
    }

    /// <summary>
    /// Same as Message, but after the alert the browser goes to ToPage.
    /// </summary>
    private void MessageWithRedirect(string messageContent, string ToPage)
    {
        string strScript = "<script language='javascript' type='text/javascript'>";
        strScript += "alert('" + messageContent + "');";
        strScript += "location.href='" + ToPage + "';";
        strScript += " </script>";

        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
    }

    /// <summary>
    /// Monthly allocation for one employee. It replaces the employee's monthly policy, inserts one
    /// detail row per leave type with its twelve month quotas, then writes each leave type's quota
    /// for the start month into the monthly leave closure.
    /// </summary>
    private void GroupPolicyMonthly(int EmpId, DateTime PolicyStartDate, string strToDate, int gintUserId, int intYearSettingsId, int intLevelID)
    {

        try
        {
            int EmpLeavePolicyID = 0;
            int i = 0; ;

            // The employee's existing monthly policy is removed before the new one is inserted.
            objEmployee.delete_EmployeeMonthlyLeavePolicy(EmpId);


            // Inserts the monthly policy header for the dropdown's policy and returns its id,
            // which links every detail row inserted below.
            EmpLeavePolicyID = objMonthlyLeaveClosure.InsertLeavePolicyMonthlyLeaveClosure(EmpId, Convert.ToInt32(ddl_LeavePolicy.SelectedValue), PolicyStartDate.ToString(), strToDate, gintUserId, intYearSettingsId);

            DataSet dspolicy = new DataSet();

            dspolicy = objLeave.SelectLeavePolicyDetails(Convert.ToInt32(ddl_LeavePolicy.SelectedValue));

            int intLeaveTypeCount = dspolicy.Tables[0].Rows.Count;
            // The arrays are reallocated for each employee, sized to the number of leave types in
            // the policy.
            Month1 = new float[intLeaveTypeCount];
            Month2 = new float[intLeaveTypeCount];
            Month3 = new float[intLeaveTypeCount];
            Month4 = new float[intLeaveTypeCount];
            Month5 = new float[intLeaveTypeCount];
            Month6 = new float[intLeaveTypeCount];
            Month7 = new float[intLeaveTypeCount];
            Month8 = new float[intLeaveTypeCount];
            Month9 = new float[intLeaveTypeCount];
            Month10 = new float[intLeaveTypeCount];
            Month11 = new float[intLeaveTypeCount];
            Month12 = new float[intLeaveTypeCount];
            LeaveTypeId = new int[intLeaveTypeCount];


            foreach (DataRow dR in dspolicy.Tables[0].Rows)
            {
                LeaveTypeId[i] = System.Convert.ToInt32(dR["LeaveType_Id"].ToString());
                Month1[i] = System.Convert.ToSingle(dR["Month1"]);
                Month2[i] = System.Convert.ToSingle(dR["Month2"]);
                Month3[i] = System.Convert.ToSingle(dR["Month3"]);
                Month4[i] = System.Convert.ToSingle(dR["Month4"]);
                Month5[i] = System.Convert.ToSingle(dR["Month5"]);
                Month6[i] = System.Convert.ToSingle(dR["Month6"]);
                Month7[i] = System.Convert.ToSingle(dR["Month7"]);
                Month8[i] = System.Convert.ToSingle(dR["Month8"]);
                Month9[i] = System.Convert.ToSingle(dR["Month9"]);
                Month10[i] = System.Convert.ToSingle(dR["Month10"]);
                Month11[i] = System.Convert.ToSingle(dR["Month11"]);
                Month12[i] = System.Convert.ToSingle(dR["Month12"]);

                // One detail row per leave type carries its Month1..Month12 quotas.
                objEmployee.InsertEmpLeavePolicyDetailsMonthly(EmpId, EmpLeavePolicyID, System.Convert.ToInt32(ddl_LeavePolicy.SelectedValue),
                    LeaveTypeId[i], intYearSettingsId,
                    Month1[i], Month2[i], Month3[i], Month4[i], Month5[i], Month6[i], Month7[i],
                    Month8[i], Month9[i], Month10[i], Month11[i], Month12[i], gintUserId);
                i = i + 1;

            }

            // Only the month of PolicyStartDate gets a closure entry here.
            for (int j = 0; j < intLeaveTypeCount; j++)
            {
                // The quota for the start month, e.g. a start in July reads Month7[j].
                decimal count = (Convert.ToDecimal(GetMonthQuota(PolicyStartDate.Month, j)));

              
                {
                    // Updates the closure row when one already exists for this level, employee,
                    // leave type and month; otherwise inserts one, so each such key is written
                    // once.
                    if (CheckMonthlyLeaveClosureEntryExist(intLevelID.ToString(), EmpId.ToString(), LeaveTypeId[j].ToString(), PolicyStartDate))
                    {
                        objEmployee.UpdateMonthlyLeaveClosure(intLevelID, EmpId, LeaveTypeId[j], PolicyStartDate, count, gintUserId);
                    }
                    else
                    {
                        objEmployee.InsertMonthlyLeaveClosure(intLevelID, EmpId, LeaveTypeId[j], PolicyStartDate, count, gintUserId);

                    }
                }
            }


        }
        catch (Exception)
        {
            throw;
        }
    }

    /// <summary>
    /// Resolves the organisation level in Session["currentSession"] to the LevelID of the first
    /// parent level row. companyId is left unchanged when nothing is found.
    /// </summary>
    private void GetcompanyId()
    {
        if (Session["currentSession"] != null && Session["currentSession"] != (object)string.Empty)
        {
            org_levelsEventData objOrgLevels = new org_levelsEventData();
            objOrgLevels.GetOrgParentLevels_FromID(Convert.ToInt32(Session["currentSession"]));
            DataSet dsOrgLevels = new DataSet();
            dsOrgLevels = objOrgLevels.GetOrgParentLevels();
            if (dsOrgLevels != null)
            {
                if (dsOrgLevels.Tables[0].Rows.Count > 0)
                {
                    companyId = Convert.ToInt32(dsOrgLevels.Tables[0].Rows[0]["LevelID"].ToString());
                }
            }
        }
    }

    /// <summary>
    /// Returns true only when the closure query returns a table with at least one row. A null
    /// dataset or no tables counts as no entry.
    /// </summary>
    private bool CheckMonthlyLeaveClosureEntryExist(string LevelID, string Employee_Id, string LeavetypeID, DateTime MonthNumber)
    {
        DataSet ds = new DataSet();
        ds = objMonthlyLeaveClosure.Select_MonthlyLeaveClosure(null, intYearSettingsId.ToString(), LevelID, Employee_Id, LeavetypeID, MonthNumber.ToString());
        if (ds != null)
        {
            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Maps a calendar month number to the matching MonthN array and returns the entry at index i.
    /// A month outside 1 to 12 returns 0.
    /// </summary>
    public float GetMonthQuota(int Month, int i)
    {
        float ret = 0;
        switch (Month)
        {
            case 1:
                ret = Month1[i];
                break;
            case 2:
                ret = Month2[i];
                break;
            case 3:
                ret = Month3[i];
                break;
            case 4:
                ret = Month4[i];
                break;
            case 5:
                ret = Month5[i];
                break;
            case 6:
                ret = Month6[i];
                break;
            case 7:
                ret = Month7[i];
                break;
            case 8:
                ret = Month8[i];
                break;
            case 9:
                ret = Month9[i];
                break;
            case 10:
                ret = Month10[i];
                break;
            case 11:
                ret = Month11[i];
                break;
            case 12:
                ret = Month12[i];
                break;
        }

        return ret;
    }

    /// <summary>
    /// Drops the day part and keeps year and month, with the time at midnight.
    /// </summary>
    public static DateTime GetFirstDayOfMonth(DateTime givenDate)
    {
        return new DateTime(givenDate.Year, givenDate.Month, 1);
    }

    /// <summary>
    /// Takes the first of the next month and subtracts one day. E.g. any day in April gives 1 May
    /// minus one day, which is 30 April, and leap-year February is handled by the calendar.
    /// </summary>
    public static DateTime GetTheLastDayOfMonth(DateTime givenDate)
    {
        DateTime firstDayOfTheMonth = GetFirstDayOfMonth(givenDate);
        firstDayOfTheMonth = firstDayOfTheMonth.AddMonths(1);
        return firstDayOfTheMonth.Subtract(new TimeSpan(1, 0, 0, 0, 0));
    }

    /// <summary>
    /// Shows Save only when the user's group has the add privilege for screen 108. When no rights
    /// row exists, an alert is shown and the user is sent to the transaction landing page.
    /// </summary>
    private void UserRights()
    {
        Cls_CheckUser chkusrs = new Cls_CheckUser();
        DataSet ds = new DataSet();
        ds = chkusrs.checkRights(108, Convert.ToInt32(Session["userGroup_Id"]), "");

        if (ds.Tables[0].Rows.Count > 0)
        {
            // A null addPrv counts as no add privilege.
            if (ds.Tables[0].Rows[0]["addPrv"] != DBNull.Value && Convert.ToInt32(ds.Tables[0].Rows[0]["addPrv"]) == 1)
            {
                btn_Save.Visible = true;
            }
            else
            {
                btn_Save.Visible = false;
            }
        }
        else
        {
            MessageWithRedirect(rm.GetString("Alert_YoudonothavesufficientrightsContactAdministrator", ci), "TransactionLandingPage.aspx");
        }

    }

    /// <summary>
    /// Yearly allocation for one employee. It replaces the employee's policy, prorates each leave
    /// type's yearly maximum over the days from the start to the end date, inserts the detail rows,
    /// then writes year closure balances.
    /// </summary>
    private void GroupPolicyYearly(int EmpId, DateTime PolicyStartDate, string strToDate, int gintUserId, int intYearSettingsId, int intLevelID)
    {
        try
        {
            int EmpLeavePolicyID = 0;
            int i = 0; ;



            DateTime dtYearEnd = System.Convert.ToDateTime(strToDate);
            // Whole days between the employee's start and the policy end date. These days drive
            // the proration below.
            int intoverlappingdays = DateDiff(PolicyStartDate, dtYearEnd);

            // The employee's existing yearly policy is removed before the new one is inserted.
            objEmployee.delete_EmployeeLeavePolicy(EmpId);

            string strPolstartdate = objcls_Common.DateConvertion("MM/dd/yyyy", PolicyStartDate.ToString("MM/dd/yyyy"));

            // The policy id comes from Session["PolicyID"], not from the dropdown. The new header
            // id is then looked up by dates and employee.
            objEmployee.InsertLeavePolicy(EmpId, System.Convert.ToInt32(Session["PolicyID"]), strPolstartdate, strToDate, gintUserId);
            EmpLeavePolicyID = objEmployee.select_MaxEmpLeavepolicyIDUpdated(strPolstartdate, strToDate, EmpId);

            DataSet dspolicy = new DataSet();

            dspolicy = objLeave.SelectLeavePolicyDetails(System.Convert.ToInt32(Session["PolicyID"]));
            // Kept in the session so GetMaxDays can add each leave type's policy maximum.
            Session["LeavePolicy"] = dspolicy.Tables[0];
            int intLeaveTypeCount = dspolicy.Tables[0].Rows.Count;
            LeaveTypeId = new int[intLeaveTypeCount];
            Maxdays = new decimal[intLeaveTypeCount];
            foreach (DataRow dR in dspolicy.Tables[0].Rows)
            {
                LeaveTypeId[i] = System.Convert.ToInt32(dR["LeaveType_Id"].ToString());

                int intmaxdays = System.Convert.ToInt32(dR["MaxDays_applicable"]);
                decimal dec365 = System.Convert.ToDecimal(365);
                // Prorates by day, e.g. MaxDays_applicable 12 over 182 days gives 12 / 365 * 182 ≈
                // 5.98, which rounds to 6. Math.Round on decimal rounds exact halves to the even
                // number.
                decimal maxdaysperday = (System.Convert.ToDecimal(intmaxdays))/ dec365;
                Maxdays[i] = System.Convert.ToDecimal(System.Math.Round(System.Convert.ToDecimal(intoverlappingdays * maxdaysperday), 0));

                objEmployee.InsertEmpLeavePolicyDetails(EmpId, EmpLeavePolicyID, System.Convert.ToInt32(Session["PolicyID"]),
                    LeaveTypeId[i], Maxdays[i], gintUserId);
                i = i + 1;

            }

            for (int j = 0; j < intLeaveTypeCount; j++)
            {
                // A result above -365 means GetMaxDays found balance rows, so that total is
                // stored. At -365 the prorated Maxdays value is stored instead.
                if (System.Convert.ToDecimal(GetMaxDays(System.Convert.ToInt32(LeaveTypeId[j]), System.Convert.ToDecimal(Maxdays[j]), EmpId, intYearSettingsId)) > -365)
                {
                    objEmployee.InsertYearclosure_Modify(intLevelID, EmpId, LeaveTypeId[j], System.Convert.ToDecimal(System.Convert.ToDecimal(GetMaxDays(System.Convert.ToInt32(LeaveTypeId[j]), System.Convert.ToDecimal(Maxdays[j]), EmpId, intYearSettingsId))), gintUserId);

                }
                else
                {
                    objEmployee.InsertYearclosure_Modify(intLevelID, EmpId, LeaveTypeId[j], Maxdays[j], gintUserId);
                }
            }

            // Clears the logged-in user's temporary selection. The save loop keeps going because
            // it iterates the in-memory dtEmpDetails.
            int Autoid = int.Parse(Session["EmpAutoID"].ToString());

            obj.DeleteEmpNameGroupPolicy(Autoid);
        }
        catch (Exception)
        {
            throw;
        }
    }



    /// <summary>
    /// Returns previous-year balance minus leave availed plus the policy maximum for the leave
    /// type, e.g. 4 - 1 + 12 = 15. It returns -365 when the employee has no balance rows for that
    /// year.
    /// </summary>
    public decimal GetMaxDays(int LeaveTypeId, decimal LeaveTypeCount, int EmployeeId, int YearSettingId)
    {
        decimal MaxDays = System.Convert.ToDecimal(-365);
        decimal MaxDays1 = System.Convert.ToDecimal(-365);
        decimal Prev = System.Convert.ToDecimal(0);
        decimal Used = System.Convert.ToDecimal(0);
        try
        {
            System.Data.DataTable dtEmpLeaves_available = new System.Data.DataTable();
            dtEmpLeaves_available = objEmployee.FillLeaveTypesforEmployee(EmployeeId, YearSettingId).Tables[0];

            if (dtEmpLeaves_available.Rows.Count > 0)
            {
                // Keeps only balance rows whose Emp_LeaveType_Id equals the requested leave type.
                DataRow[] dremp_LeaveType_Details = dtEmpLeaves_available.Select("Emp_LeaveType_Id='" + LeaveTypeId + "'");
                for (int i = 0; i < dremp_LeaveType_Details.Length; i++)
                {
                    DataRow dremp = dremp_LeaveType_Details[i];
                    if (System.Convert.ToString(dremp["PreviousYearBalance"]) != string.Empty)
                        Prev = System.Convert.ToDecimal(dremp["PreviousYearBalance"]);
                    if (System.Convert.ToString(dremp["NoOffLeaveAvailed"]) != string.Empty)
                        Used = System.Convert.ToDecimal(dremp["NoOffLeaveAvailed"]);
                    // Blank values leave Prev and Used unchanged, and each matching row starts the
                    // total again from Prev - Used, so the last matching row decides the result.
                    MaxDays1 = System.Convert.ToDecimal(Prev - Used);
                    if (Session["LeavePolicy"] != null)
                    {
                        System.Data.DataTable dtEmpLeaves = (DataTable)Session["LeavePolicy"];
                        // Adds MaxDays_applicable from each matching row of the policy table
                        // stored by GroupPolicyYearly.
                        DataRow[] dremp1 = dtEmpLeaves.Select("LeaveType_Id=" + System.Convert.ToInt32(dremp["Emp_LeaveType_Id"]) + "");
                        for (int j = 0; j < dremp1.Length; j++)
                        {
                            DataRow ddremp = dremp1[j];

                            if (System.Convert.ToString(ddremp["MaxDays_applicable"]) != string.Empty)
                            {
                                MaxDays1 = MaxDays1 + System.Convert.ToDecimal(ddremp["MaxDays_applicable"]);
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
        MaxDays = MaxDays1;
        return MaxDays;
    }



    /// <summary>
    /// Whole-day span from start to end, converted to int with rounding, e.g. the 1st to the 31st
    /// of a month gives 30.
    /// </summary>
    private int DateDiff(DateTime startDate, DateTime endDate)
    {
        TimeSpan span = new TimeSpan(endDate.Ticks - startDate.Ticks);
        int widthDays = System.Convert.ToInt32(span.TotalDays);
        return widthDays;
    }


    /// <summary>
    /// For data rows with a non-empty joining date, reformats the date label with the session date
    /// format and moves it into cell 5.
    /// </summary>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Label lbl_DateOfJoining =((Label)e.Row.Cells[3].FindControl("lbl_EmpDateOfJoining"));
            if (lbl_DateOfJoining.Text != "")
            {
                lbl_DateOfJoining.Text = System.Convert.ToDateTime(lbl_DateOfJoining.Text.ToString()).ToString(Session["MDateFormat"].ToString());
                e.Row.Cells[5].Controls.Add(lbl_DateOfJoining);
            }

        }
    }
    /// <summary>
    /// Shows each row's joining date in the user's date format. It also replaces the "Delete" link
    /// text with its localized form and gives the first column white borders in header and data
    /// rows.
    /// </summary>
    protected void grv_Employees_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {

            Label lbl_DateOfJoining = ((Label)e.Row.Cells[4].FindControl("lbl_EmpDateOfJoining"));
            // Convert.ToDateTime needs a parseable date in this label.
            lbl_DateOfJoining.Text = System.Convert.ToDateTime(lbl_DateOfJoining.Text.ToString()).ToString(Session["MDateFormat"].ToString());
        }


        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lb = new LinkButton();
            // The first cell's first control must be the LinkButton of the delete command column
            // for this cast to succeed.
            lb = (LinkButton)e.Row.Cells[0].Controls[0];
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
            if (lb.Text == "Delete")
            {
                lb.Text = rm.GetString("btn_Delete", ci);
            }
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
        }
    }

    /// <summary>
    /// Splits a comma-separated list into its parts, e.g. "E1,E2" gives two entries. An empty
    /// string gives one empty entry.
    /// </summary>
    private string[] commaStringToArray(string strComma)
    {
        string strtemp = strComma;
        string[] arr, arrOrgID;
        int i;
        //split the string at the comma
        arr = strtemp.Split(',');
        arrOrgID = new string[arr.Length];
        for (i = 0; i < arr.Length; i++)
            arrOrgID[i] = Convert.ToString(arr[i]);
        return arrOrgID;
    }
    #endregion

}
