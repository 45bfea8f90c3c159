/*
 * Drives a page that moves a chosen group of employees from one shift to another over a date
 * range, then asks the business layer to reprocess their attendance for that range. Page_Load
 * localizes the page, pushes alert texts and date and time formats to client script, checks add
 * rights and, on first load, fills the current-shift list. btn_View_Click searches employees on
 * the current shift and keeps the result in Session["EmployeeDetails"], along with the chosen
 * shift and dates in hidden fields. The checkbox, sorting and paging handlers all edit or rebind
 * that session table, so View must run first. btnSave_Click turns the checked rows into XML, runs
 * overlap and leave checks, rewrites shifts month by month and then runs the reprocess calls.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Data.SqlClient;
using BL_BusinessAccessLayer;

public partial class Transactions_TA_UI_Transactions_ShiftReAllocation : Base.BasePage , System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Used only by UserRights to look up the add privilege of the user's group.
    /// </summary>
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    /// <summary>
    /// Holds the rights lookup result; an empty first table sends the user away.
    /// </summary>
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Shared helper for converting display dates into parseable strings and for building the menu.
    /// </summary>
    cls_Common objCommon = new cls_Common();
    EmployeeEventData objEmployee = new EmployeeEventData();
    /// <summary>
    /// Supplies both shift lists and the employee search for View.
    /// </summary>
    ShiftEvenData objShift = new ShiftEvenData();
    /// <summary>
    /// Handles the overlap check, the leave and permission check, the per-month shift rewrite and
    /// the four reprocess steps in btnSave_Click.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    /// <summary>
    /// Scratch buffer for alert script text; it is rebuilt before each registration.
    /// </summary>
    string strAlert = string.Empty;

    /// <summary>
    /// Built again on every request from the session language name, so the page follows a language
    /// change without restarting.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;

    #region PAGE LOAD EVENT
    /// <summary>
    /// Runs on every request. Resources and culture must be set before LoadStrings, the alert
    /// scripts and FillCurrentShift can read localized text. The first-load block runs only when
    /// the page is not a postback.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // Base page logic runs first, before any session value is read here.
        base.Page_Load(sender, e);

        // The session value is the base name of a resource set in the App_GlobalResources
        // assembly. If it is null, Convert.ToString gives an empty base name.
        String strFileName = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new ResourceManager(strFileName, Assembly.Load("App_GlobalResources"));
        // Culture   
        ci = Thread.CurrentThread.CurrentCulture;

        // The site map provider is chosen per user from the session.
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);

        // Must come after rm and ci are assigned, because every caption is read through them.
        LoadStrings(ci);

        #region Message
        // Builds one startup script that hands localized messages to client-side validation
        // functions. The arguments are positional, so their order must match the parameters of
        // MaxLengthh, SetAlertMessages and SetAlertCheckDate.
        string strScript = "";
        strScript += "<script language='javascript'>";
        strScript += "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";

        strScript += "SetAlertMessages('"
            + rm.GetString("Alert_SelectShiftToBeChanged", ci) + "','"
            + rm.GetString("Alert_SelectCurrentShift", ci) + "','"
            + rm.GetString("Alert_EnterDate", ci) + "','"
            + rm.GetString("Alert_EnterToDate", ci) + "','"
            + rm.GetString("Alert_Shifttobechangedshouldnotbesameastheselectedshift", ci) + "','"
            + rm.GetString("Alert_Are_you_sure_to_Save", ci) + "');";
        strScript += "SetAlertCheckDate('"
            + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
            + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
            + rm.GetString("Alert_Invalidyearentry", ci) + "','"
            + rm.GetString("Alert_Invalidmonthentry", ci) + "','"
            + rm.GetString("Alert_Invaliddateentry", ci) + "','"
            + rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci) + "','"
            + rm.GetString("Alert_Entertime", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforminites", ci) + "','"
            + rm.GetString("Alert_Invalidtimeformat1", ci) + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci) + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci) + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforhours", ci) + "','"
            + rm.GetString("Alert_Invalidvalueforminites", ci) + "');";

        strScript += "</script>";
        // Registered under a fixed key, so only one copy is emitted per request.
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        #endregion

        #region Time Format
        string timeFormat = string.Empty;
        // Session["ITimeFormat"] must be set. Calling ToString on a missing value throws a
        // NullReferenceException.
        timeFormat = Session["ITimeFormat"].ToString();
        // A 24-hour session format such as "%H:%M" becomes the 24-hour pattern with seconds. Any
        // other value is treated as 12-hour and gets seconds plus the AM/PM marker.
        if (timeFormat.Equals("%H:%M"))
        {
            hiddenTime.Value = "%H:%M:%S";
        }
        else
        {
            hiddenTime.Value = "%I:%M:%S %p";
        }
        #endregion

        // Runs before the lists are filled. A user without the add right is redirected, and the
        // rest of the request does not run.
        UserRights();

        // Date and time formats are exposed in hidden fields for client-side date checks.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        Hidden2.Value = Session["ITimeFormat"].ToString();

        // Handlers are attached on every request because event wiring does not survive postbacks.
        // They restore list-item tooltips, since ListItem attributes are not kept in view state.
        ddlCurrentShift.PreRender += new EventHandler(LB_PreRender);
        ddlShiftToBeChanged.PreRender += new EventHandler(LB_PreRender);

        if (!Page.IsPostBack)
        {
            FillCurrentShift();
            // ToShortDateString followed by Convert.ToDateTime drops the time of day, and the
            // result is shown in the session display format. Both range boxes start at today.
            txtFromDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            txtToDate.Text = Convert.ToDateTime(DateTime.Now.ToShortDateString()).ToString(Session["MDateFormat"].ToString());
            // The cancel button asks for confirmation in the browser, so the server-side handler
            // runs only if the user accepts.
            btn_Cancel.OnClientClick = "return confirm('" + rm.GetString("Alert_SureToCancel", ci) + "')";
            // Uses the same screen id, 116, that UserRights checks.
            objCommon.menu("ShiftTransaction", Convert.ToString(116));
        }
    }
    #endregion

    #region METHOD TO FILL SHIFT
    /// <summary>
    /// Fills the current-shift list. It passes 0 as the third SelectShift argument, while
    /// FillShiftToBeChanged passes the session parentLevelId. A shift literally named "No Shift" is
    /// shown under its localized caption. Data is bound only if rows exist. "Select" (value 0) and
    /// "Week Off" (value -1) are then always inserted at positions 0 and 1. The inserts must follow
    /// DataBind, because binding replaces the list items.
    /// </summary>
    public void FillCurrentShift()
    {
        DataSet ds_Shift = new DataSet();
        string sQry = string.Empty;
        // The returned DataSet must hold at least one table, because Tables[0] is read without a
        // check.
        ds_Shift = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);

        foreach (DataRow row in ds_Shift.Tables[0].Rows)
        {
            switch (row["Shift_Name"].ToString())
            {
                case "No Shift":
                    row["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }
        if (ds_Shift.Tables[0].Rows.Count > 0)
        {
            ddlCurrentShift.DataSource = ds_Shift;
            ddlCurrentShift.DataTextField = "Shift_Name";
            ddlCurrentShift.DataValueField = "Shift_Id";
            ddlCurrentShift.DataBind();
        }
        ListItem item = new ListItem();
        item.Value = "0";
        item.Text = rm.GetString("Select", ci);

        ListItem weekOffItem = new ListItem();
        weekOffItem.Value = "-1";
        weekOffItem.Text = rm.GetString("MyCalendar_WeekOff", ci);

        ddlCurrentShift.Items.Insert(0, item);
        ddlCurrentShift.Items.Insert(1, weekOffItem);

        //To bind Toottit to DropDown

        foreach (ListItem li in ddlCurrentShift.Items)
        {
            // The full text is copied into a title attribute so that long shift names show as a
            // hover tooltip.
            li.Attributes.Add("title", li.Text);
        }
    }
    /// <summary>
    /// Fills the target-shift list the same way as FillCurrentShift, but scoped by the session
    /// parentLevelId. btn_View_Click clears the list before calling this, so entries do not pile up
    /// across views. As before, "Select" (0) and "Week Off" (-1) are inserted at indexes 0 and 1
    /// after binding.
    /// </summary>
    public void FillShiftToBeChanged()
    {
        DataSet ds_Shift = new DataSet();
        string sQry = string.Empty;
        ds_Shift = objShift.SelectShift(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), Convert.ToInt32(Session["parentLevelId"]));

        foreach (DataRow row in ds_Shift.Tables[0].Rows)
        {
            switch (row["Shift_Name"].ToString())
            {
                case "No Shift":
                    row["Shift_Name"] = rm.GetString("Caption_NoShift", ci);
                    break;
            }
        }

        ListItem item = new ListItem();
        item.Value = "0";
        item.Text = rm.GetString("Select", ci);

        ListItem weekOffItem = new ListItem();
        weekOffItem.Value = "-1";
        weekOffItem.Text = rm.GetString("MyCalendar_WeekOff", ci);

        if (ds_Shift.Tables[0].Rows.Count > 0)
        {
            ddlShiftToBeChanged.DataSource = ds_Shift;
            ddlShiftToBeChanged.DataTextField = "Shift_Name";
            ddlShiftToBeChanged.DataValueField = "Shift_Id";
            ddlShiftToBeChanged.DataBind();
        }
        ddlShiftToBeChanged.Items.Insert(0, item);
        ddlShiftToBeChanged.Items.Insert(1, weekOffItem);
        //To bind Toottit to DropDown

        foreach (ListItem li in ddlShiftToBeChanged.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }
    #endregion

    #region METHOD TO VALIDATE DATE
    /// <summary>
    /// Server validator that requires the To date to be on or after the From date. Both texts are
    /// converted from the session display format and parsed, and only the whole-day difference is
    /// tested. For example, From 10 and To 9 gives -1, so the check fails. Equal dates give 0,
    /// which passes.
    /// </summary>
    public void CompareDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            String date1, date2;
            
            date1 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtToDate.Text);
            date2 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtFromDate.Text);

            DateTime d1 = DateTime.Parse(date1);
            DateTime d2 = DateTime.Parse(date2);
            TimeSpan t = d1.Subtract(d2);
            int days = t.Days;

            if (!(days < 0))
            {
                e.IsValid = true;
                grdEmployeeDetails.Visible = true;
            }
            else
            {
                // On failure the grid and Save button are hidden, so a stale selection cannot be
                // saved against a bad range.
                grdEmployeeDetails.Visible = false;
                btnSave.Visible = false;
                Message(rm.GetString("Msg_GrearterThanFrmDate", ci));
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region LOAD STRINGS
    /// <summary>
    /// Assigns every localized caption. The two leading non-breaking spaces on each button leave a
    /// gap before the text. The grid header indexes 2 and 3 depend on the column order in the page
    /// markup.
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_View", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btnSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        lblShiftReAllocationReport.Text = rm.GetString("Caption_ShiftReAllocation", ci);
        lblEmployeeName.Text = rm.GetString("email_EmployeeName", ci);
        lblEmployeeId.Text = rm.GetString("email_EmployeeId", ci);
        lblTimePeriod.Text = rm.GetString("Reports_TimePeriod", ci);
        lblFrom.Text = rm.GetString("email_FromDate", ci);
        lblTo.Text = rm.GetString("email_ToDate", ci);
        lblCurrentShift.Text = rm.GetString("ShiftReallocation_CurrentShift", ci);
        cus_ComToDate.ErrorMessage = rm.GetString("Custom_TodateShouldbegreaterthanFromdate", ci);
        grdEmployeeDetails.Columns[2].HeaderText = rm.GetString("email_EmployeeId", ci);
        grdEmployeeDetails.Columns[3].HeaderText = rm.GetString("email_EmployeeName", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblPreviousShift.Text = rm.GetString("ShiftReallocation_SelectedShift", ci);
        lblSelectedDateRange.Text = rm.GetString("ShiftReallocation_SelectedDateRange", ci);
        lblShiftToTransfer.Text = rm.GetString("ShiftReallocation_ShiftTransfer", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
        lblFilter.Text = rm.GetString("lblFilter", ci);
      lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
    }
    #endregion

    #region METHOD FOR USER RIGHTS
    /// <summary>
    /// Checks the "addPrv" right for screen 116 and the user's group. An empty first table
    /// redirects the user to the transactions landing page.
    /// </summary>
    private void UserRights()
    {
        //FOR Save rights
        ds_Checkuser = objCheckUser.checkRights(Convert.ToInt32(116), Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
            Response.Redirect("TransactionLandingPage.aspx");        
    }
    #endregion

    #region METHOD FOR GRID BINDING
    /// <summary>
    /// Rebinds the grid from the session employee table, applying the sort stored in ViewState, for
    /// example "EmpName Asc". The sorted copy is written back to the session, so paging and later
    /// selection work on the same row order that is shown. The Sort_Field and Sort_Order keys are
    /// always set together by grdEmployeeDetails_Sorting.
    /// </summary>
    private void BindGridBasedOnSorting()
    {
        DataTable dtEmp = new DataTable();
        dtEmp = (DataTable)Session["EmployeeDetails"];
        DataView dv = new DataView(dtEmp);
        if (ViewState["Sort_Field"] != null)
        {

            // Forms a DataView sort expression: the column name, a space, then Asc or Desc.
            dv.Sort = ViewState["Sort_Field"].ToString() + " " + ViewState["Sort_Order"].ToString();

        }
        grdEmployeeDetails.DataSource = dv;
        grdEmployeeDetails.DataBind();
        divGrid.Style.Add("display", "block");
        Session["EmployeeDetails"] = dv.ToTable();        
    }
    #endregion

    #region METHOD OF COLUMN VALUES
    /// <summary>
    /// Builds a comma-separated list with one assignment per day column in the inclusive range.
    /// Each assignment swaps the previous shift id for the new one and leaves every other value
    /// unchanged. With previous 3, new 5 and range 4 to 5 it produces "Day4Shift = case Day4Shift
    /// when 3 then 5 else Day4Shift end,Day5Shift = case Day5Shift when 3 then 5 else Day5Shift
    /// end".
    /// </summary>
    private string ToGetColumnNames(int StartDateForLoop, int EndDateForLopp)
    {
        int year1 = 0;
        string strColumnNames = string.Empty;
        int previousShiftId;
        int newShiftId;
        // The previous id comes from the hidden field set by View, not from the live dropdown. A
        // failed parse leaves 0.
        int.TryParse(hdnPreviousShiftId.Value, out previousShiftId);
        int.TryParse(ddlShiftToBeChanged.SelectedValue, out newShiftId);
        for (year1 = StartDateForLoop; year1 <= EndDateForLopp; year1++)
        {
            // Only the first assignment is written without a leading comma.
            if (strColumnNames == string.Empty)
                strColumnNames = "Day" + year1 + "Shift = case Day" + year1 + "Shift when " + previousShiftId + " then " + newShiftId + " else Day" + year1 + "Shift end";
            else
                strColumnNames = strColumnNames + ",Day" + year1 + "Shift = case Day" + year1 + "Shift when " + previousShiftId + " then " + newShiftId + " else Day" + year1 + "Shift end";
        }
        return strColumnNames;
    }
    #endregion

    /// <summary>
    /// Re-adds the hover titles to both shift lists just before rendering, because the attributes
    /// are lost between postbacks.
    /// </summary>
    private void LB_PreRender(object sender, EventArgs e)
    {
        foreach (ListItem li in ddlCurrentShift.Items)
        {
            li.Attributes.Add("title", li.Text);
        }

        foreach (ListItem li in ddlShiftToBeChanged.Items)
        {
            li.Attributes.Add("title", li.Text);
        }
    }

    #region BUTTON VIEW CLICK EVENT
    /// <summary>
    /// Reloads the target-shift list and resets it to "Select", then searches for employees. When
    /// parentLevelId in the session is 0, only a "select company" alert is shown and no search
    /// runs. Otherwise the results become the session working table, and the shown shift and dates
    /// are fixed in labels and hidden fields. Save uses those fixed values, so edits to the filters
    /// after View have no effect.
    /// </summary>
    protected void btn_View_Click(object sender, EventArgs e)
    {
        ddlShiftToBeChanged.Items.Clear();
        FillShiftToBeChanged();
        ddlShiftToBeChanged.SelectedIndex = 0;
        if (Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            strAlert = "<script language='javascript'>";
            strAlert += "alert('" + rm.GetString("Alert_SelectCompany", ci) + "');";
            strAlert += "</script>";
            Page.RegisterStartupScript("SelectCompany", strAlert);
        }
        else
        {
            string date1, date2;
            date1 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtFromDate.Text);
            date2 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtToDate.Text);

            DataSet dsEmployeeDetails = new DataSet();
            // Arguments: converted From and To dates, employee id text, current shift id, employee
            // name text, user group, parentLevelId narrowed through Int16, and the user's own
            // employee id.
            dsEmployeeDetails = objShift.SelectEmployeeForShiftReAllocation(date1, date2, txtEmployeeId.Text, Convert.ToInt32(ddlCurrentShift.SelectedValue), txtEmployeeName.Text, Convert.ToString(Session["UserGroupName"]), (Int32)Convert.ToInt16(Session["parentLevelId"]), int.Parse(Session["EmpAutoID"].ToString()));
            if (dsEmployeeDetails.Tables[0].Rows.Count > 0)
            {
                // Keeps the raw table rather than the DataSet, because the sort, paging and
                // checkbox handlers all read and update this table.
                Session["EmployeeDetails"] = dsEmployeeDetails.Tables[0]; ;
                grdEmployeeDetails.DataSource = dsEmployeeDetails;
                grdEmployeeDetails.DataBind();
                divGrid.Style.Add("display", "block");
                lblPreviousShiftName.Text = ddlCurrentShift.SelectedItem.Text;
                // The chosen current shift becomes the "from" shift that ToGetColumnNames
                // replaces.
                hdnPreviousShiftId.Value = ddlCurrentShift.SelectedValue;
                lblSelecteddate.Text = txtFromDate.Text + " - " + txtToDate.Text;
                hdnSelectedFromDate.Value = txtFromDate.Text;
                hdnSelectedToDate.Value = txtToDate.Text;
            }
            else
            {
                // An empty result clears the session table and hides the grid, so no earlier
                // selection can be saved.
                Session["EmployeeDetails"] = null;
                divGrid.Style.Add("display", "none");
                strAlert = "<script language='javascript'>";
                strAlert += "alert('" + rm.GetString("Alert_Norecordsfound", ci) + "');";
                strAlert += "</script>";
                Page.RegisterStartupScript("SelectCompany", strAlert);
            }
        }
    }
    #endregion

    #region BUTTON SAVE CLICK EVENT
    /// <summary>
    /// Saves the reallocation for the checked rows only. It returns early on no selection, a shift
    /// overlap or a linked leave or permission. On success it rewrites the day columns month by
    /// month and runs the four reprocess steps in a fixed order. It finishes with a script that
    /// alerts and reloads the page.
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        DataTable gview = new DataTable();
        gview = (DataTable)Session["EmployeeDetails"];
        // Copies out only the checked rows, then clears the filter so the session table's default
        // view is not left filtered for later binding.
        gview.DefaultView.RowFilter = "SelectedRecords=1";
        DataTable dtSelected = gview.DefaultView.ToTable();
        gview.DefaultView.RowFilter = string.Empty;
        gview = dtSelected;

        if (gview.Rows.Count == 0)
        {
            strAlert = "<script language='javascript'>";
            strAlert += "alert('" + rm.GetString("Alert_SelectAnyRecord", ci) + "');";
            strAlert += "</script>";
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, false);
        }
        else
        {
            // These columns are removed from the copy only. What remains, including
            // EmployeeAutoID, is serialized to XML and passed to every later business call.
            gview.Columns.Remove("Employee_Code_Id");
            gview.Columns.Remove("EmpName");
            gview.Columns.Remove("SelectedRecords");
            StringWriter sw = new System.IO.StringWriter();
            gview.DefaultView.ToTable().WriteXml(sw);

            // Checks the new shift for overlaps for the selected employees. If the first table has
            // any rows, the first cell of the second table is shown in the alert.
            DataSet dsOverlapChk = objShiftAllocation.SelectOverLappedEmployee(Convert.ToInt32(ddlShiftToBeChanged.SelectedValue),int.Parse(Session["EmpAutoID"].ToString()),sw.ToString());
            if (dsOverlapChk.Tables[0].Rows.Count > 0)
            {
                strAlert = "<script language='javascript'>";
                strAlert += "alert('Shift overlap exists for " + dsOverlapChk.Tables[1].Rows[0][0].ToString() + "');";
                strAlert += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, false);
            }
            else
            {
                // Dates are read from the hidden fields saved at View time, not from the text
                // boxes.
                string fromDate = objCommon.DateConvertion(Session["MDateFormat"].ToString(), hdnSelectedFromDate.Value);
                string toDate = objCommon.DateConvertion(Session["MDateFormat"].ToString(), hdnSelectedToDate.Value);

                DateTime sDate = Convert.ToDateTime(fromDate);
                DateTime edate = Convert.ToDateTime(toDate);

                string sDatePrevious = string.Empty;

                DataSet dsLeavePermissionLinked = objShiftAllocation.CheckLeaveAndPermissionWhileDeleteEmpShift(sw.ToString(), fromDate, toDate, "SRA");

                if (dsLeavePermissionLinked.Tables.Count > 0)
                {
                    if (dsLeavePermissionLinked.Tables[0].Rows.Count > 0)
                    {
                        // The first cell is used as a resource key for a localized message. A
                        // non-empty key stops the save before any shift is changed.
                        string strErrorMessage = Convert.ToString(dsLeavePermissionLinked.Tables[0].Rows[0][0]);
                        if (strErrorMessage != string.Empty)
                        {
                            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "alert('" + rm.GetString(strErrorMessage, ci) + "');", true);
                            txtToDate.Focus();
                            return;
                        }
                    }
                }

                // When the range falls in one year, the months from start to end are walked. A
                // single month uses start day to end day. Otherwise the first month runs from the
                // start day to 31, the last month from 1 to the end day, and months in between
                // from 1 to 31. For example, 28 Jan to 3 Mar gives days 28–31, 1–31 and 1–3.
                if (sDate.Year == edate.Year)
                {
                    int i = sDate.Month;
                    int j = edate.Month;
                    for (int t = i; t <= j; t++)
                    {
                        if (i == j)
                        {
                            sDatePrevious = string.Empty;
                            sDatePrevious = ToGetColumnNames(sDate.Day, edate.Day);
                        }
                        else if (t == i)
                        {
                            sDatePrevious = string.Empty;
                            sDatePrevious = ToGetColumnNames(sDate.Day, 31);
                        }
                        else if (t == j)
                        {
                            sDatePrevious = string.Empty;
                            sDatePrevious = ToGetColumnNames(1, edate.Day);
                        }
                        else
                        {
                            sDatePrevious = string.Empty;
                            sDatePrevious = ToGetColumnNames(1, 31);
                        }
                        // One rewrite call per month, passing the assignment list, year, month,
                        // the user's employee id and the employee XML.
                        objShiftAllocation.ShiftReAllocation(sDatePrevious, edate.Year, t, Session["EmpAutoID"].ToString(), sw.ToString());
                    }
                }
                else
                {
                    // When the range spans years, the first year runs from the start month to 12
                    // (its first month starting at the start day). The last year runs from 1 to
                    // the end month (its last month ending at the end day). Any year in between is
                    // covered in full, with days 1 to 31 in every month.
                    int sYear = sDate.Year;
                    int eYear = edate.Year;

                    for (int iYear = sYear; iYear <= eYear; iYear++)
                    {
                        if (iYear == sYear)
                        {
                            for (int iMonth = sDate.Month; iMonth <= 12; iMonth++)
                            {
                                if (sDate.Month == iMonth)
                                {
                                    sDatePrevious = string.Empty;
                                    sDatePrevious = ToGetColumnNames(sDate.Day, 31);
                                }
                                else
                                {
                                    sDatePrevious = string.Empty;
                                    sDatePrevious = ToGetColumnNames(1, 31);
                                }
                                objShiftAllocation.ShiftReAllocation(sDatePrevious, iYear, iMonth, Session["EmpAutoID"].ToString(), sw.ToString());
                            }
                        }
                        else if (iYear == eYear)
                        {
                            for (int x = 1; x <= edate.Month; x++)
                            {
                                if (x == edate.Month)
                                {
                                    sDatePrevious = string.Empty;
                                    sDatePrevious = ToGetColumnNames(1, edate.Day);
                                }
                                else
                                {
                                    sDatePrevious = string.Empty;
                                    sDatePrevious = ToGetColumnNames(1, 31);
                                }
                                objShiftAllocation.ShiftReAllocation(sDatePrevious, iYear, x, Session["EmpAutoID"].ToString(), sw.ToString());
                            }
                        }
                        else
                        {
                            for (int iMonth = 1; iMonth <= 12; iMonth++)
                            {
                                sDatePrevious = string.Empty;
                                sDatePrevious = ToGetColumnNames(1, 31);
                                objShiftAllocation.ShiftReAllocation(sDatePrevious, iYear, iMonth, Session["EmpAutoID"].ToString(), sw.ToString());
                            }
                        }
                    }
                }
                try
                {
                    // Reprocessing runs only after all month rewrites. Processed data is handled
                    // first and also receives the previous shift id, followed by clock details,
                    // manual entries and raw data.
                    objShiftAllocation.ShiftReAllocation_Reprocess_ProcessedData(sDate, edate, sw.ToString(), Convert.ToInt32(hdnPreviousShiftId.Value));
                    objShiftAllocation.ShiftReAllocation_Reprocess_ClockDetails(sDate, edate, sw.ToString());
                    objShiftAllocation.ShiftReAllocation_Reprocess_ManualEntry(sDate, edate, sw.ToString());
                    objShiftAllocation.ShiftReAllocation_Reprocess_RawData(sDate, edate, sw.ToString());
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                string strMessage = string.Empty;
                
                #region Message
                strMessage = "";
                strMessage += "<script language='javascript'>";
                strMessage += "alert('" + rm.GetString("Alert_ShiftReAllocatedSucessfully", ci) + "');";
                // After the alert, location.replace reloads the page, so the reload is not added
                // to the browser history.
                strMessage += "location.replace('TA_UI_Transactions_ShiftReAllocation.aspx');";
                strMessage += "</script>";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMessage, false);
                #endregion

                // Clears the working table and header state so that the reloaded page starts
                // without a selection.
                Session["EmployeeDetails"] = null;
                Session["SelectAllStatus"] = null;
            }
        }
    }

    #endregion

    #region BUTTON CANCEL CLICK EVENT
    /// <summary>
    /// Drops the working table and hides the grid. It runs only after the client-side confirmation
    /// set in Page_Load.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Session["EmployeeDetails"] = null;
        divGrid.Style.Add("display", "none");
    }
    #endregion

    #region GRID SORTING EVENT
    /// <summary>
    /// Stores the sort column and flips the direction on every click, even when the column changes.
    /// Sorting by name gives Asc, and then clicking id gives Desc. It returns to the first page
    /// before rebinding.
    /// </summary>
    protected void grdEmployeeDetails_Sorting(object sender, GridViewSortEventArgs e)
    {
        ViewState["Sort_Field"] = e.SortExpression;

        if (ViewState["Sort_Order"] == null)
            ViewState["Sort_Order"] = "Asc";
        else
        {
            if (ViewState["Sort_Order"].ToString() == "Asc")
                ViewState["Sort_Order"] = "Desc";
            else
                ViewState["Sort_Order"] = "Asc";
        }

        if (grdEmployeeDetails.PageCount > 0)
            grdEmployeeDetails.PageIndex = 0;
        BindGridBasedOnSorting();
    }
    #endregion

    #region GRID PAGE CHANGE INDEX EVENT
    /// <summary>
    /// Rebinds the sorted session table, moves to the requested page and binds again. It then
    /// restores the header checkbox from session, where a missing value converts to false.
    /// HeaderRow must exist, which needs a bound grid.
    /// </summary>
    protected void grdEmployeeDetails_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        BindGridBasedOnSorting();
        grdEmployeeDetails.PageIndex = e.NewPageIndex;
        grdEmployeeDetails.DataBind();

        CheckBox chkBxHeader = new CheckBox();
        chkBxHeader = (CheckBox)grdEmployeeDetails.HeaderRow.Cells[0].FindControl("checkall");
        chkBxHeader.Checked = Convert.ToBoolean(Session["SelectAllStatus"]);
    }
    #endregion

    #region CHECK CHANGE EVENT
    /// <summary>
    /// Toggles one employee's SelectedRecords flag ("1" or "0") in the session table and syncs the
    /// header checkbox. The employee id is read from the label in the same grid row as the clicked
    /// checkbox. The header is checked only when no row is left unselected. For example, 3 rows
    /// with 2 checked leave 1 unselected, so the header is cleared.
    /// </summary>
    protected void grv_Check_CheckedChanged(object sender, EventArgs e)
    {
        Label lblEmployeeAutoID = new Label();
        lblEmployeeAutoID.Text = ((Label)((CheckBox)sender).FindControl("lblEmployeeAutoID")).Text.ToString();

        DataTable gview = new DataTable();
        gview = (DataTable)Session["EmployeeDetails"];

        // The id is placed unquoted in the filter, so the comparison is made against the column as
        // a number.
        DataRow[] dr = gview.Select("EmployeeAutoID = " + lblEmployeeAutoID.Text);
        if (dr.Length > 0)
        {
            if (((CheckBox)sender).Checked)
            {
                dr[0]["SelectedRecords"] = "1";
            }
            else
            {
                dr[0]["SelectedRecords"] = "0";
            }
        }

        // Counts unselected rows through a temporary filter, then clears it so the default view is
        // not left filtered.
        gview.DefaultView.RowFilter = "SelectedRecords=0";
        int unSelectedEmployeeCount;
        unSelectedEmployeeCount = gview.DefaultView.ToTable().Rows.Count;
        gview.DefaultView.RowFilter = string.Empty;

        CheckBox chkBxHeader = new CheckBox();
        chkBxHeader = (CheckBox)grdEmployeeDetails.HeaderRow.Cells[0].FindControl("checkall");

        if (unSelectedEmployeeCount == 0)
        {
            chkBxHeader.Checked = true;
        }
        else
        {
            chkBxHeader.Checked = false;
        }
        Session["SelectAllStatus"] = chkBxHeader.Checked;

        Session["EmployeeDetails"] = gview;
    }
    /// <summary>
    /// Sets SelectedRecords on every row of the session table to match the header checkbox. It then
    /// rebinds so each row checkbox shows the new state, and saves the header state for use when
    /// paging.
    /// </summary>
    protected void grv_CheckAll_CheckedChanged(object sender, EventArgs e)
    {
        try
        {
            DataTable gview = new DataTable();
            gview = (DataTable)Session["EmployeeDetails"];
            foreach (DataRow dRow in gview.Rows)
            {
                if (((CheckBox)sender).Checked)
                {
                    dRow["SelectedRecords"] = "1";
                }
                else
                {
                    dRow["SelectedRecords"] = "0";
                }
            }
            grdEmployeeDetails.DataSource = gview;
            grdEmployeeDetails.DataBind();

            Session["EmployeeDetails"] = gview;

            CheckBox chkBxHeader = new CheckBox();
            chkBxHeader = (CheckBox)grdEmployeeDetails.HeaderRow.Cells[0].FindControl("checkall");
            if (((CheckBox)sender).Checked)
            {
                chkBxHeader.Checked = true;
            }
            else
            {
                chkBxHeader.Checked = false;
            }
            Session["SelectAllStatus"] = chkBxHeader.Checked;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region METHOD FOR EMPLOYEE CATEGORY AND TYPE BINDING
    /// <summary>
    /// Fills the employee category and type lists, each only if its query returns rows, and adds
    /// hover titles. Each DataSet is disposed after binding; the list items created by DataBind
    /// stay in the dropdowns.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        //Get Employee Detailss
        DataSet dsEmployeeCategory = new DataSet();
        dsEmployeeCategory = objEmployee.SelectCategoryDetailsEmployee("");
        if (dsEmployeeCategory != null)
        {
            if (dsEmployeeCategory.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = dsEmployeeCategory;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            dsEmployeeCategory.Dispose();

            //To bind Toottit to DropDown

            foreach (ListItem li in ddlEmpCatagory.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }
        //Get EMployee Tpe
        DataSet dsEmployeeType = new DataSet();
        dsEmployeeType = objEmployee.SelectTypeDetailsEmployee("");
        if (dsEmployeeType != null)
        {
            if (dsEmployeeType.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = dsEmployeeType;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            dsEmployeeType.Dispose();

            //To bind Toottit to DropDown

            foreach (ListItem li in ddlEmpType.Items)
            {
                li.Attributes.Add("title", li.Text);
            }

        }
    }
    #endregion

    #region VALIDATE FROM DATE
    /// <summary>
    /// Server validator that rejects a From date later than today. The whole-day difference from
    /// today must not be positive. If today is the 10th, a From date of the 11th gives 1 and fails,
    /// while the 10th gives 0 and passes. On failure it hides the grid and Save button, alerts and
    /// focuses the box.
    /// </summary>
    public void ValidateFromDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            string date1;
            
            date1 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtFromDate.Text);
            DateTime system = Convert.ToDateTime(DateTime.Today.Date);
            DateTime d1 = DateTime.Parse(date1);
            TimeSpan t = d1.Subtract(system);
            int days = t.Days;

            if (!(days > 0))
            {
                e.IsValid = true;
                grdEmployeeDetails.Visible = true;
            }
            else
            {
                grdEmployeeDetails.Visible = false;
                btnSave.Visible = false;
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Alert_SelectvalidFromDate", ci) + "')";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                txtFromDate.Focus();
                e.IsValid = false;
            }

        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion

    #region VALIDATE TO DATE
    /// <summary>
    /// Same rule as ValidateFromDate, applied to the To date: any date after today fails. On
    /// failure it hides the grid and Save button, alerts and focuses the To box.
    /// </summary>
    public void ValidateToDate(object s, ServerValidateEventArgs e)
    {
        try
        {
            string date1;
            
            date1 = objCommon.DateConvertion(Session["MDateFormat"].ToString(), txtToDate.Text);
            DateTime system = Convert.ToDateTime(DateTime.Today.Date);
            DateTime d2 = DateTime.Parse(date1);
            TimeSpan t = d2.Subtract(system);
            int days = t.Days;
            if (!(days > 0))
            {
                e.IsValid = true;
                grdEmployeeDetails.Visible = true;
            }
            else
            {
                grdEmployeeDetails.Visible = false;
                btnSave.Visible = false;
                strAlert = string.Empty;
                strAlert = "alert('" + rm.GetString("Alert_SelectvalidToDate", ci) + "')";
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strAlert, true);
                txtToDate.Focus();
                e.IsValid = false;
            }
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    #endregion
}
