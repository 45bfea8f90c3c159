/*
 * Clears already allocated shifts over a date range for the employees in the current user's
 * temporary selection list, shown in grid grv_Employees. On the first load the page either keeps
 * that list or empties it, depending on whether session value CheckRecordsAddInPopUP is set, and
 * then binds the list to the grid. Delete checks the grid and both dates, asks the data layer
 * whether leave or permission blocks the range, and then walks the range month by month. Each
 * month gets one update that sets its matching Day columns to zero, and processed-data flags for
 * the range are reset afterwards. The single or multiple selection mode survives reloads through
 * session value ISSingleorMultiple, which Page_Load applies once and then clears.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using System.Globalization;

public partial class Transactions_TA_UI_Transaction_ShiftAllocationDelete : Base.BasePage
{
    /// <summary>
    /// Data-access object used for the temporary employee list, the leave and permission check, and
    /// the monthly shift updates.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();

    cls_Common objcls_Common = new cls_Common();

    LeaveApplicationEventData objLeaveApplicationEventData = new LeaveApplicationEventData();
    /// <summary>
    /// Reused holder: it takes the grid data in fillEmployee and the leave and permission check
    /// result in btn_Delete_Click.
    /// </summary>
    DataSet ds = new DataSet();

    /// <summary>
    /// Set in every Page_Load before any handler runs, so event handlers and LoadStrings can rely
    /// on it.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci;
    /// <summary>
    /// Assigned only in btn_Delete_Click after conversion; the month loops read the year, month and
    /// day parts of these two dates.
    /// </summary>
    DateTime dtFromdate;
    DateTime dtTodate;
    string strAlert = string.Empty;
    /// <summary>
    /// Parsed from session on every request; btn_Cancel_Click and fillEmployee depend on Page_Load
    /// having set it first.
    /// </summary>
    int gintUserId;
    string gstrDateFormat;

    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);

        string strLanguage = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The session language value is used as the resource base name, so every GetString call
        // resolves against that language's resource set.
        rm = new ResourceManager(strLanguage, System.Reflection.Assembly.Load("App_GlobalResources"));
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;

        site.SiteMapProvider = Convert.ToString(Session ["SiteMapProvider"]);  //This line is for binding Data Source from Dynamic CS File to this page.

        this.LoadStrings(ci);

        string str;
        str = "<script language='javascript'>";
        // Hands five localized alert texts to the client function SetAlertMessages, which the
        // page's scripts use for their own checks.
        str += "SetAlertMessages('" + rm .GetString("Alert_SelectSheduleFrom",ci) + "','" + rm.GetString("Alert_SelectSheduleTo", ci) + "','" + rm.GetString("Alert_Are_you_sure_to_Save",ci)  + "','" + rm.GetString("Alert_ClickAddButton",ci)  + "','" + rm.GetString("Alert_EntertheEmployeeID", ci)  + "');";
        str += "</script>";
        Page.RegisterStartupScript("SetAlertMessages", str);

        // Gives client script the session's input date format.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        lblError.Text = "";

        // Needs EmpAutoID in session; if it is null, ToString throws before any handler runs.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());

        //radio button frompop up to this page

        if (Convert.ToString(Session["ISSingleorMultiple"]) == "IsMultiple")
        {
            // The mode value is consumed once and cleared, so a later postback keeps whatever the
            // user has chosen on the radio buttons.
            rbtnMultiple.Checked = true;
            rbtnSingle.Checked = false;
            Session["ISSingleorMultiple"] = "";
        }
        else if (Convert.ToString(Session["ISSingleorMultiple"]) == "IsSingle")
        {
            rbtnSingle.Checked = true;
            rbtnMultiple.Checked = false;
            Session["ISSingleorMultiple"] = "";
        }

        // Runs on every request, so the visible panel always follows the current radio state,
        // postbacks included.
        if (rbtnMultiple.Checked)
        {
            divMultiple.Style.Add("display", "block");
            divSingle.Style.Add("display", "none");
        }
        else
        {
            divMultiple.Style.Add("display", "none");
            divSingle.Style.Add("display", "block");
        }
       
        
        
        if (!IsPostBack)
        {

            objcls_Common.menu("ShiftTransaction", "28");

            // When the flag is set, the temporary list is kept and the flag is cleared so only one
            // load skips the wipe. On any other first load, the user's temporary list and
            // EmpDetails are emptied.
            if (Session["CheckRecordsAddInPopUP"] != null)
            {
                Session["CheckRecordsAddInPopUP"] = null;
            }
            else
            {

                objShiftAllocation.DeleteEmpShiftDetails(gintUserId);   //DELETE DATA FROM TEMPORARY TABLE 
                Session["EmpDetails"] = null;

            }

            Session["previousCompanyId"] = Session["currentSession"];
            fillEmployee();
        }        
    }

    /// <summary>
    /// Checks run in order and the first failure stops with a message. Only after all checks pass
    /// are the month updates issued.
    /// </summary>
    protected void btn_Delete_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            // An empty grid means no employees are selected, so the user is sent to the Add
            // button.
            if (grv_Employees.Rows.Count == 0)
            {
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Msg_ClickAddButtontoselectEmployeestoDeleteAllocatedShift", ci) + "')";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                btn_Add.Focus();
            }
            else if (txt_StartDate.Text == "")
            {
                lblError.Text = rm.GetString("Alert_ScheduleFromcannotbeEmpty", ci);
                txt_StartDate.Focus();
            }
            else if (txt_ToDate.Text == "")
            {
                lblError.Text = rm.GetString("Msg_ScheduleTocannotbeEmpty", ci);
                txt_ToDate.Focus();
            }
            else if (txt_StartDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleFromDate", ci);
                txt_StartDate.Focus();
            }
            else if (txt_ToDate.Text.Length < 10)
            {
                lblError.Text = rm.GetString("Alert_InvalidScheduleToDate", ci);
                txt_ToDate.Focus();
            }



            else
            {
                string start, end;
                start = "";
                end = "";
                gstrDateFormat = Session["MDateFormat"].ToString();
                // The converted strings, not the raw textbox text, feed Convert.ToDateTime and the
                // later data-layer calls.
                start = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);
                end = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);
                dtFromdate = Convert.ToDateTime(start);
                dtTodate = Convert.ToDateTime(end);
                int compareDate = dtTodate.CompareTo(dtFromdate);


                // A negative result means To is earlier than From. Equal dates pass and give a
                // one-day range.
                if (compareDate < 0)
                {

                    strAlert = string.Empty;
                    strAlert = "alert('" + rm.GetString("Msg_ScheduleFromDateshouldbelesserthantheScheduleToDate", ci) + "')";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                    txt_ToDate.Focus();

                }
                else
                {
                    // The first cell of the first table, when it is not empty, is treated as a
                    // resource key. Its localized text is shown and the method returns before any
                    // shift is changed.
                    ds = objShiftAllocation.CheckLeaveAndPermissionWhileDeleteEmpShift(Convert.ToString(gintUserId), start, end, "SD");
                    if (ds.Tables.Count > 0)
                    {
                       if (ds.Tables[0].Rows.Count>0)
                       {
                        string strResult = Convert.ToString(ds.Tables[0].Rows[0][0]);
                        if (strResult != string.Empty)
                        {
                            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString(strResult,ci) + "')", true);
                            txt_ToDate.Focus();
                            return;
                        }
                       }
                   }



                    string strupadateColumnNames = string.Empty ;

                    // Same-year case, one update per month. Example: From 10 March to 5 May gives
                    // March Day10–Day31, April Day1–Day31 and May Day1–Day5, which is three
                    // updates.
                    if (dtFromdate.Year == dtTodate.Year)
                    {

                        int startMonth = dtFromdate.Month;
                        int endMonth = dtTodate.Month;

                        int currentMonth = startMonth;
                        while (currentMonth <= endMonth)
                        {

                            // When both dates fall in the same month the loop runs once and covers
                            // only From.Day to To.Day.
                            if (startMonth == endMonth)
                            {

                                strupadateColumnNames = string.Empty;

                                strupadateColumnNames = ToGetColumnNames(dtFromdate.Day, dtTodate.Day);

                            }
                            else if (currentMonth == startMonth)
                            {

                                strupadateColumnNames = string.Empty;

                                // The upper bound is 31 whatever the month's length, so every
                                // column up to Day31 is zeroed in that month's row.
                                strupadateColumnNames = ToGetColumnNames(dtFromdate.Day, 31);

                            }
                            else if (currentMonth == endMonth)
                            {
                                strupadateColumnNames = string.Empty;

                                strupadateColumnNames = ToGetColumnNames(1, dtTodate.Day);

                            }
                            else
                            {

                                strupadateColumnNames = string.Empty;
                                strupadateColumnNames = ToGetColumnNames(1, 31);
                            }


                            // Passes the logged-in user's session id, not an employee from the
                            // grid, together with the column list, year and month.
                            objShiftAllocation.Update_ShiftAllocation(strupadateColumnNames, dtTodate.Year, currentMonth, Session["EmpAutoID"].ToString());

                            currentMonth = currentMonth + 1;
                        }
                    }

                

                    //...If Year Not Match..........
                    else
                    {
                        //............Start Year..........

                        int startYear = dtFromdate.Year;
                        int endtYear = dtTodate.Year;

                        int currentYear = startYear;
                        // Multi-year case. Example: From 20 November of year Y to 3 February of
                        // Y+2 gives Y Nov Day20–31 and Dec in full, all twelve months of Y+1, then
                        // Y+2 Jan in full and Feb Day1–3, which is sixteen updates.
                        while (currentYear <= endtYear)
                        {
                            if (currentYear == startYear)
                            {

                                // In the start year only the From month is partial. Every later
                                // month of that year is cleared from Day1 to Day31.
                                for (int startm = dtFromdate.Month; startm <= 12; ++startm)
                                {
                                    if (startm == dtFromdate.Month)
                                    {

                                        strupadateColumnNames = string.Empty;

                                        strupadateColumnNames = ToGetColumnNames(dtFromdate.Day, 31);

                                    }
                                    else
                                    {

                                        strupadateColumnNames = string.Empty;

                                        strupadateColumnNames = ToGetColumnNames(1, 31);

                                    }

                                    objShiftAllocation.Update_ShiftAllocation(strupadateColumnNames, currentYear, startm, Session["EmpAutoID"].ToString());
                                }
                            }
                            else if (currentYear == endtYear)
                            {
                                //.....End Year...........

                                for (int startm = 1; startm <= dtTodate.Month; ++startm)
                                {


                                    // In the end year only the To month is cut at To.Day. Earlier
                                    // months of that year are cleared in full.
                                    if (startm == dtTodate.Month)
                                    {

                                        strupadateColumnNames = string.Empty;

                                        strupadateColumnNames = ToGetColumnNames(1, dtTodate.Day);



                                    }
                                    else
                                    {

                                        strupadateColumnNames = string.Empty;

                                        strupadateColumnNames = ToGetColumnNames(1, 31);



                                    }

                                    //...Update to Database ..........

                                    objShiftAllocation.Update_ShiftAllocation(strupadateColumnNames, currentYear, startm, Session["EmpAutoID"].ToString());

                                }
                            }
                            else
                            {

                                //...................Middle Years.....
                                for (int startm = 1; startm <= 12; ++startm)
                                {

                                    strupadateColumnNames = string.Empty;

                                    strupadateColumnNames = ToGetColumnNames(1, 31);


                                    //...Update to Database ..........

                                    objShiftAllocation.Update_ShiftAllocation(strupadateColumnNames, currentYear, startm, Session["EmpAutoID"].ToString());

                                }
                            }
                            currentYear = currentYear + 1;
                        }
                    }

                    // Runs over the same converted range only after every monthly update has
                    // returned without throwing.
                    objLeaveApplicationEventData.UpdateProcessedDataFlagWithOutEmployeeID(0, start, end,0);

                    // Stores the current mode so that the reload triggered below restores it in
                    // Page_Load.
                    if (rbtnMultiple.Checked)
                    {
                        Session["ISSingleorMultiple"] = "IsMultiple";
                    }
                    else
                    {
                        Session["ISSingleorMultiple"] = "IsSingle";
                    }

                    strAlert = string.Empty;
                    // location.replace makes the reload a fresh non-postback request, so Page_Load
                    // runs its first-load branch again.
                    strAlert = "alert('" + rm.GetString("Alert_ShiftAllocationhasbeendeletedsuccessfully", ci) + "'); location.replace('TA_UI_Transaction_ShiftAllocationDelete.aspx');";
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);

                    txt_StartDate.Text = string.Empty;
                    txt_ToDate.Text = string.Empty;

                }
            }
        }

    }

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Empties the temporary list and EmpDetails before leaving, so the next visit starts with
        // no selected employees.
        objShiftAllocation.DeleteEmpShiftDetails(gintUserId);   //DELETE DATA FROM TEMPORARY TABLE 
        Session["EmpDetails"] = null;
        Response.Redirect("TA_UI_Transaction_ShiftAllocation.aspx");
    }

    //................To Get Coloumn Names Like Day1Shift=0,Day2Shift=0.........
    private string ToGetColumnNames(int StartDateForLoop, int EndDateForLopp)
    {

        int counter = 0;

        string UpdateColumnNames = string.Empty;


        for (counter = StartDateForLoop; counter <= EndDateForLopp; ++counter)
        {
            // The empty check decides whether a comma is needed, so the first assignment gets
            // none.
            if (UpdateColumnNames == string.Empty)
            {


                UpdateColumnNames = "Day" + counter + "Shift=0";
            }
            else
            {

                UpdateColumnNames = UpdateColumnNames + ",Day" + counter + "Shift=0";
            }
        }


        return UpdateColumnNames;


    }


    #region CUSTOM VALIDATION

    /// <summary>
    /// Only a date of at least ten characters is converted. Empty or shorter text is left to the
    /// checks in btn_Delete_Click.
    /// </summary>
    public void CheckStartDate(object s, ServerValidateEventArgs e)
    {
        if (txt_StartDate.Text != "")
        {
            if (txt_StartDate.Text.Length >= 10)
            {
                string start;
                start = "";
                gstrDateFormat = Session["MDateFormat"].ToString();
                start = objcls_Common.DateConvertion(gstrDateFormat, txt_StartDate.Text);

                DateTime Systemdate = DateTime.Now;

                // DateTime.Parse uses the current thread culture to read the converted string.
                DateTime DTCollist = System.DateTime.Parse(start);
                
                TimeSpan difference = Systemdate.Subtract(DTCollist);
                // TimeSpan.Days truncates. Midnight today against a current time of 14:00 gives 0,
                // while any time yesterday gives 1.
                int days = difference.Days;

                // For a past start date it returns without setting IsValid, so the args keep the
                // value they arrived with.
                if (days > 0) return;
                else
                {
                    e.IsValid = true;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
        else
        {
            e.IsValid = true;
        }
        }

    public void CheckToDate(object s, ServerValidateEventArgs e)
    {
        if (txt_ToDate.Text != "")
        {
            if (txt_ToDate.Text.Length >= 10)
            {
                string start;
                start = "";
                gstrDateFormat = Session["MDateFormat"].ToString();
                start = objcls_Common.DateConvertion(gstrDateFormat, txt_ToDate.Text);

                DateTime Systemdate = DateTime.Now;

                DateTime DTCollist = System.DateTime.Parse(start);

                TimeSpan difference = Systemdate.Subtract(DTCollist);
                int days = difference.Days;

                // Sets IsValid only when the To date is today or later, that is, when whole days
                // elapsed is zero or negative.
                if (days <= 0)
                {
                    e.IsValid = true;
                }
            }
            else
            {
                e.IsValid = true;
            }
        }
        else
        {
            e.IsValid = true;
        }

    }

    #endregion

    /// <summary>
    /// Fills the labels, buttons and grid headers from the active language's resources on every
    /// request.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ShiftAllocationDelete", ci);
        lbl_ScheduleFrom.Text = rm.GetString("ShiftAllocation_ScheduleFrom", ci);
        lbl_ScheduleTo.Text = rm.GetString("ShiftAllocation_ScheduleTo", ci);
        lbl_SelectedEmployees.Text = rm.GetString("ShiftAllocation_SelectedEmployees", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CustomValidator1.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleFrom", ci);
        CustomValidator3.ErrorMessage = rm.GetString("Validator_ShiftAllocation_ScheduleTo", ci);
        // The leading non-breaking spaces pad the text inside the button.
        btn_Add.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci); 
        btn_Delete.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Delete", ci); 
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblDataView.Text = rm.GetString("lblDataView", ci);
        btn_ShiftAllocationView.Text = "&nbsp;&nbsp;" + rm.GetString("btn_ShiftAllocationView", ci);
        // Column indexes 2 and 3 depend on the grid's column order in the markup.
        grv_Employees.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        grv_Employees.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblSelectEmployee.Text = rm.GetString("Shift_SelectEmployee", ci);
        lblAllocationType.Text = rm.GetString("lbl_EmpSelectMode", ci);
        rbtnSingle.Text = rm.GetString("rbtn_EmployeeMaster_Single", ci);
        rbtnMultiple.Text = rm.GetString("rpt_Multiple", ci);
        lblEmployeeCode.Text = rm.GetString("email_EmployeeId", ci);
      
    }

   
    /// <summary>
    /// Both ids come from label templates in the row. Convert.ToInt32 throws if either label holds
    /// non-numeric text.
    /// </summary>
    protected void grv_Employees_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        Label lbl_EmpAutoId = (Label)grv_Employees.Rows [e.RowIndex].FindControl("lbl_EmpAutoId");
        Label lbl_LoginEmployeeId = (Label)grv_Employees.Rows [e.RowIndex].FindControl("lbl_LoginEmployeeId");
        objShiftAllocation.DeleteEmpDetails(Convert.ToInt32(lbl_EmpAutoId.Text), Convert.ToInt32(lbl_LoginEmployeeId.Text));
        // Rebinds so the grid, and the row count btn_Delete_Click checks, reflect the removal.
        fillEmployee();
    }

    protected void grv_Employees_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            LinkButton lblLink = new LinkButton();
            // The first cell's first control is cast to the row's delete LinkButton.
            lblLink = (LinkButton)e.Row.Cells[0].Controls[0];
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;

            // Only the default text "Delete" is replaced, with the localized delete caption.
            if (lblLink.Text == "Delete")
            {
                lblLink.Text = rm.GetString("btn_Delete", ci);
            }
        }
        if (e.Row.RowType == DataControlRowType.Header)
        {
            e.Row.Cells[0].BorderColor = System.Drawing.Color.White;
        }
    }

    protected void grv_Employees_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        // The grid does not keep its data, so the new page index only shows after a rebind.
        grv_Employees.PageIndex = e.NewPageIndex;
        fillEmployee();
    }

    /// <summary>
    /// Binds whatever the data layer returns for this user's temporary list. Both branches bind the
    /// same way, so an empty result also reaches the grid and clears it.
    /// </summary>
    private void fillEmployee()
    {
        Session["previousCompanyId"] = Session["currentSession"];
        ds = objShiftAllocation.SelectEmployeeDetails(gintUserId);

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
}
