/*
 * Lets a user swap the shifts of two employees on one date within a selected company. Page_Load
 * reads the session language into a ResourceManager, sets localized label texts, passes localized
 * alert texts to client script and fills the company list on the first request. btn_Save_Click
 * reads both employees' shifts for the entered date and resolves their codes to employee ids. It
 * rejects the swap if either new shift would overlap a neighbouring day (CheckOverLapping) or if
 * the leave/permission check returns a message. Otherwise it writes each employee's new shift into
 * that month's temporary allocation and records the exchange.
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
using System.Resources;

public class Transactions_TA_UI_Transaction_ShiftExchange: Base.BasePage
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lblLoading;
    protected Panel pnlLoading;
    protected Panel pnlProgress;
    protected HiddenField hdnProgress;
    protected AjaxControlToolkit.ModalPopupExtender popupProgress;
    protected Label lblSelectEmployee;
    protected HtmlGenericControl iframePopup;
    protected Label lbl_Mandatory;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_Error;
    protected HiddenField Hidden1;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected Label lbl_Date1;
    protected TextBox txt_E1Date;
    protected Label lbl_Employee1Code;
    protected TextBox txt_Ecode1;
    protected LinkButton btn_Search;
    protected Label lbl_Employee1Name;
    protected TextBox txt_Emp1Name;
    protected Label lbl_ActualShift1;
    protected TextBox txt_E1ActualShift;
    protected Label lbl_Employee2Code;
    protected TextBox txt_Ecode2;
    protected LinkButton btn_search2;
    protected Label lbl_Employee2Name;
    protected TextBox txt_Emp2Name;
    protected Label lbl_ActualShift2;
    protected TextBox txt_E2ActualShift;
    protected Label lbl_Info;
    protected LinkButton btn_Save;
    protected LinkButton btn_Back;

    /// <summary>
    /// Data-access helpers created with each page instance; the save handler and CheckOverLapping
    /// call their methods to read and write shifts, employees and year settings.
    /// </summary>
    ShiftAllocationEvendata objShiftAllocation = new ShiftAllocationEvendata();
    ShiftExchangeEventData obj = new ShiftExchangeEventData();
    ManualEntryEventData objManualEntryEventData = new ManualEntryEventData();
    ShiftEvenData objShift = new ShiftEvenData();
    cls_Common objcls_Common = new cls_Common();    
    Rpt_Common rptcommon = new Rpt_Common();
    /// <summary>
    /// Filled in btn_Save_Click by looking up employee 1 and employee 2 by code; the first row's
    /// Employee_Id becomes the numeric id used by the overlap checks and every write.
    /// </summary>
    DataSet ds_EmployeeAutoId1 = new DataSet();
    DataSet ds_EmployeeAutoId2 = new DataSet();
    string gstrUserGroupName = string.Empty;
    #region " user defind functions"

    /// <summary>
    /// Built in Page_Load from the resource base name held in Session["Session_ActiveLanguage"];
    /// all label and alert texts are read through it with ci.
    /// </summary>
    ResourceManager rm;
    CultureInfo ci = null;
    /// <summary>
    /// Set in btn_Save_Click; both dates are parsed from txt_E1Date, so they are the same day, and
    /// the date/month/year strings are their unpadded parts, e.g. day 5 of month 3 gives "5" and
    /// "3".
    /// </summary>
    DateTime Edate1, Edate2;   
    string date1, date2, month1, month2, year1, year2 ;
    string gstrDateFormat;
    string gstrShiftFormat;
    string ExchangeDate;
    /// <summary>
    /// Current shift ids of employee 1 and employee 2 on the exchange date; each one is written to
    /// the other employee.
    /// </summary>
    int shiftId1, shiftId2;
    /// <summary>
    /// Id of the signed-in user, stamped on every temporary-allocation and exchange write.
    /// </summary>
    int gintUserId;
    #endregion
    protected override void  Page_Load(object sender, System.EventArgs e)
    {
       // Base page work runs first, before any session values are read here.
       base.Page_Load(sender,e);

        String strValue = Convert.ToString(Session["Session_ActiveLanguage"]);
        rm = new System.Resources.ResourceManager(strValue, System.Reflection.Assembly.Load("App_GlobalResources"));

        // Alert and label texts are looked up in the culture of the current request thread.
        ci = System.Threading.Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Needs rm and ci set above; it would fail with a null rm otherwise.
        LoadStrings(ci);

        //Message Box
        string strMsg = "";
        // The localized texts are handed to client functions as positional arguments, so the order
        // of the GetString calls must match the parameter order of MaxLengthh, SetAlertCheckDate
        // and SetAlertMessages.
        strMsg += "<script language='javascript'>";
        strMsg = strMsg + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strMsg = strMsg + "SetAlertCheckDate('" + (rm.GetString("Alert_Validmonthdatefourdigit", ci)) + "','" + (rm.GetString("Alert_Validdatemonthfourdigit", ci)) + "','" + (rm.GetString("Alert_Invalidyearentry", ci)) + "','" + (rm.GetString("Alert_Invalidmonthentry", ci)) + "','" + (rm.GetString("Alert_Invaliddateentry", ci)) + "','" + (rm.GetString("Alert_IncorrectdateformatDDMONYYYY", ci)) + "','" + (rm.GetString("Alert_Entertime", ci)) + "','" + (rm.GetString("Alert_Invalidvalueforhours", ci)) + "','" + (rm.GetString("Alert_Invalidvalueforminites", ci)) + "','" + (rm.GetString("Alert_Invalidtimeformat1", ci)) + "','" + (rm.GetString("Alert_PleaseentervalidDateandTime", ci)) + "','" + (rm.GetString("Alert_ValiddatemonthMMDDYYHHMM", ci)) + "','" + (rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT", ci)) + "','" + (rm.GetString("Alert_PleaseentervalidDateandTime", ci)) + "','" + (rm.GetString("Alert_Invalidvalueforhours", ci)) + "','" + (rm.GetString("Alert_Invalidvalueforminites", ci)) + "');";
        

        strMsg = strMsg + "SetAlertMessages('" + rm.GetString("Alert_EnterDatee", ci) + "','" + rm.GetString("Alert_Select_Company", ci) + "','" + rm.GetString("Alert_FillEmployee1Code", ci) + "','" + rm.GetString("Alert_Selectshiftdate", ci) + "','" + rm.GetString("Alert_FillEmployee2Code", ci) + "','" + rm.GetString("Alert_EmployeeIdshouldnotbesame", ci) + "','" + rm.GetString("Alert_Employee1ActualShiftShouldnotbeempty", ci) + "','" + rm.GetString("Alert_Employee2ActualShiftShouldnotbeempty", ci) + "','" + rm.GetString("Alert_ActualShiftsforbothEmployeeshouldnotbeunique", ci) + "','" + rm.GetString("Alert_AresuretoExchangetheshifts", ci) + "','" + rm.GetString("Alert_Shiftnotallocated", ci) + "');";
        strMsg += "</script>";
        // Registered under a fixed key, so the block is emitted once per response even if
        // Page_Load code runs again.
        Page.RegisterStartupScript("SetAlertMessages", strMsg);




        // Passes the session's input date format to client script through the hidden field.
        Hidden1.Value = Convert.ToString(Session["IDateFormat"]);
        gstrUserGroupName = Convert.ToString(Session["UserGroupName"]);
        // Binding only on the first request keeps the user's company choice across postbacks.
        if(!Page.IsPostBack)
        {
            this.ddlCompany.Focus();
            this.CompanyBinding(); 
            objcls_Common.menu("ShiftTransaction", "60");
        }
        // int.Parse throws if the session value is missing or not numeric.
        gintUserId = int.Parse(Session["EmpAutoID"].ToString());
    }



    /// <summary>
    /// Fills ddlCompany with the companies returned for the user's group and level rights; if no
    /// dataset or no rows come back, the list is left unchanged.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet ds = new DataSet();
        ds = objShift.SelectCompany(gstrUserGroupName, Session["LevelRights"].ToString(), 0);
        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds;
                ddlCompany.DataTextField = "CompanyName";
                ddlCompany.DataValueField = "CompanyId";
                this.ddlCompany.DataBind();
                foreach (ListItem item in ddlCompany.Items)
                {
                    // Each option's tooltip repeats its text so long company names can be read in
                    // full.
                    item.Attributes.Add("title", item.Text);
                }
            }
        }
    }


    /// <summary>
    /// Sets every label and button caption from resources; on the first request it runs before
    /// CompanyBinding.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_Header.Text = rm.GetString("UserGroups_ShiftExchange", ci);
        lbl_ActualShift1.Text = rm.GetString("ShiftExchange_ActualShift", ci);
        lbl_ActualShift2.Text = rm.GetString("ShiftExchange_ActualShift", ci);
        lbl_Date1.Text = rm.GetString("Reports_Date", ci);
        lbl_Employee1Code.Text = rm.GetString("ShiftExchange_Empoyee1Code", ci);
        lbl_Employee1Name.Text = rm.GetString("ShiftExchange_Employee1Name", ci);
        lbl_Employee2Code.Text = rm.GetString("ShiftExchange_Employee2Code", ci);
        lbl_Employee2Name.Text = rm.GetString("ShiftExchange_Empoyee2Name", ci);       
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Back.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
        btn_Search.Text = "";
        btn_search2.Text = "";
        lblSelectEmployee.Text = rm.GetString("Shift_SelectEmployee", ci);
        lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);
        btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        // Requires at least one item already in ddlCompany; otherwise the index throws.
        ddlCompany.Items[0].Text = rm.GetString("Select", ci);
        lblLoading.Text = rm.GetString("ProgressBarText", ci);
    }

    /// <summary>
    /// Returns a positive value if placing shiftId on the day after dtmStartDate makes any two
    /// consecutive days overlap for the employee, else 0. Each day's shift is taken from the
    /// permanent allocation, replaced by a nonzero temporary allocation, and the day after the
    /// start is forced to shiftId. Adjacent pairs are then checked with CheckShiftOverLapping.
    /// Called with exchange date −1 to +1, the middle day is the exchange date.
    /// </summary>
    private int CheckOverLapping(DateTime dtmStartDate, DateTime dtmToDate, string EmployeeId, int shiftId)
    {
        DataSet dsshiftExchange = new DataSet();
        dsshiftExchange = objShiftAllocation.SelectPermanentShiftAllocationForDates(dtmStartDate, dtmToDate, EmployeeId);
        DataTable dtpreviousday = new DataTable();
        DataColumn prevEmpid = new DataColumn("EmployeeId");
        DataColumn prevShiftDate = new DataColumn("ShiftDate", System.Type.GetType("System.DateTime"));
        DataColumn prevshiftid = new DataColumn("ShiftId");
        dtpreviousday.Columns.Add(prevEmpid);
        dtpreviousday.Columns.Add(prevShiftDate);
        dtpreviousday.Columns.Add(prevshiftid);
        // One row per day, both ends included, each starting with ShiftId 0; a range from day 9 to
        // day 11 gives three rows.
        for (DateTime currDate = dtmStartDate; currDate<=dtmToDate; currDate= currDate.AddDays(1))
        {
            
                DataRow prevdr = dtpreviousday.NewRow();
           
                prevdr["EmployeeId"] = EmployeeId;
                // The short date string is converted back to a DateTime by the typed column, so
                // rows are matched by day only.
                prevdr["ShiftDate"] = currDate.ToShortDateString();
                prevdr["ShiftId"] = "0";
                prevdr.EndEdit();
                dtpreviousday.Rows.Add(prevdr);
            
        }

        // Permanent shifts fill matching days; a stored ShiftId of 0 leaves the default 0 in
        // place.
        foreach (DataRow drship in dsshiftExchange.Tables[0].Rows)
        {
            foreach (DataRow prevdr in dtpreviousday.Rows)
            {
                if (Convert.ToDateTime(drship["ShiftDate"]).ToShortDateString() == Convert.ToDateTime(prevdr["ShiftDate"]).ToShortDateString())
                {
                    if (Convert.ToInt32(drship["ShiftId"]) != 0)
                    {
                        prevdr["ShiftId"] = drship["ShiftId"];
                    }
                }
            }
        }
        // The same per-day table is built from the temporary allocation so it can override the
        // permanent one below.
        DataSet dsAfterShiftExchange = new DataSet();
        dsAfterShiftExchange = objShiftAllocation.SelectTemporarayShiftAllocationForDates(dtmStartDate, dtmToDate, EmployeeId);
        DataTable dtNextDay = new DataTable();
        DataColumn nextEmpid = new DataColumn("EmployeeId");
        DataColumn nextShiftDate = new DataColumn("ShiftDate", System.Type.GetType("System.DateTime"));
        DataColumn nextShiftId = new DataColumn("ShiftId");
        dtNextDay.Columns.Add(nextEmpid);
        dtNextDay.Columns.Add(nextShiftDate);
        dtNextDay.Columns.Add(nextShiftId);
        for (DateTime currDate = dtmStartDate; currDate <= dtmToDate; currDate = currDate.AddDays(1))
        {
            
                DataRow nextdr = dtNextDay.NewRow();
                nextdr["ShiftDate"] = currDate.ToShortDateString();
                nextdr["ShiftId"] = "0";
                nextdr["EmployeeId"] = EmployeeId;
                nextdr.EndEdit();
                dtNextDay.Rows.Add(nextdr);
            
        }
        foreach (DataRow drShiftExc in dsAfterShiftExchange.Tables[0].Rows)
        {
            foreach (DataRow prevdr in dtNextDay.Rows)
            {
                if (Convert.ToDateTime(drShiftExc["ShiftDate"]).ToShortDateString() == Convert.ToDateTime(prevdr["ShiftDate"]).ToShortDateString())
                {
                    if (Convert.ToInt32(drShiftExc["ShiftId"]) != 0)
                    {
                        prevdr["ShiftId"] = drShiftExc["ShiftId"];
                    }
                }
            }
        }
        // Merges into dtpreviousday; this only happens because dtNextDay has one row per day,
        // which is never empty for a valid range.
        foreach (DataRow drshift in dtNextDay.Rows)
        {
            foreach (DataRow drNext in dtpreviousday.Rows)
            {
                // The day after the start gets the proposed shift no matter what either allocation
                // holds there.
                if (Convert.ToDateTime(drNext["ShiftDate"]).ToShortDateString() == dtmStartDate.AddDays(1).ToShortDateString())
                {
                    drNext["ShiftId"] = shiftId;
                }
                else
                {
                    // On other days a nonzero temporary shift for the same date replaces the
                    // permanent one.
                    if (Convert.ToInt32(drshift["ShiftId"]) != 0 && Convert.ToDateTime(drshift["ShiftDate"]).ToShortDateString() == Convert.ToDateTime(drNext["ShiftDate"]).ToShortDateString())
                    {
                        drNext["ShiftId"] = drshift["ShiftId"];
                    }
                }
            }
        }

        ShiftPatternEventData shiftPatternEvnt = new ShiftPatternEventData();
        DataSet dsShiftPatOvlp = new DataSet();
        int patternEventCount = 0;
        int count = dtpreviousday.Rows.Count;
        // Checks pairs (day i, day i+1); three days give two calls, (9,10) and (10,11).
        for (int i = 0; i < count -1 ; i++)
        {
            int shiftOne = Convert.ToInt32(dtpreviousday.Rows[i]["ShiftId"]);
            int shiftTwo = Convert.ToInt32(dtpreviousday.Rows[i + 1]["ShiftId"]);
             dsShiftPatOvlp = shiftPatternEvnt.CheckShiftOverLapping(shiftOne, shiftTwo);
            if (dsShiftPatOvlp.Tables.Count > 0)
            {
                if (dsShiftPatOvlp.Tables[0].Rows.Count > 0)
                {
                    // Only the first row's ShiftOverLapping value of the first table is read; if a
                    // call returns no rows the earlier value, which was not positive, is kept.
                    patternEventCount = Convert.ToInt32(dsShiftPatOvlp.Tables[0].Rows[0]["ShiftOverLapping"]);
                }
            }
                
                
            if (patternEventCount > 0)
            {
                // Stops at the first overlapping pair and returns its value.
                return patternEventCount;
               
            }
            
        }
        return 0;
    }  

    /// <summary>
    /// Validates and saves a shift exchange. Every check that fails shows an alert and returns
    /// before any write, so the database is changed only after all checks pass.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        int companyid = 0;
        string empname1;
        string empname2;
        string details;
        gstrDateFormat = Session["MDateFormat"].ToString();
        // The entered date is converted from the session's display format before parsing.
        gstrShiftFormat = objcls_Common.DateConvertion(gstrDateFormat, this.txt_E1Date.Text);
        ExchangeDate = gstrShiftFormat;
        Edate1 = Convert.ToDateTime(gstrShiftFormat);
        date1 = Edate1.Day.ToString();
        month1 = Edate1.Month.ToString();
        year1 = Edate1.Year.ToString();
        // Employee 1's current shift on the exchange date, looked up by trimmed code.
        shiftId1 = obj.SelectShiftId(txt_Ecode1.Text.Trim(), year1, month1, date1);

        // Converts the same text box again, so Edate2 equals Edate1 and both employees are swapped
        // on one date.
        gstrShiftFormat = objcls_Common.DateConvertion(gstrDateFormat, this.txt_E1Date.Text);
        Edate2 = Convert.ToDateTime(gstrShiftFormat);
        date2 = Edate2.Day.ToString();
        month2 = Edate2.Month.ToString();
        year2 = Edate2.Year.ToString();

        DateTime dt2 = System.DateTime.Now.Date;
        int tempintflag = 0;
        tempintflag = dt2.CompareTo(Edate2);
        // A selected value of "0" is treated as no company chosen.
        if (ddlCompany.SelectedValue != "0")
        {
            companyid = Convert.ToInt32(ddlCompany.SelectedValue);
        }
        else
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Alert_Select_Company", ci) + "');", true);
            return;
        }
        int ShiftOverlap = 0;
        shiftId2 = obj.SelectShiftId(txt_Ecode2.Text.Trim(), year2, month2, date2);
        // First day of the exchange month as month/1/year, passed with the temporary-allocation
        // writes.
        string sDate = month2 + "/1/" + year2;


        // Node details for the company and level rights; used to limit the employee lookups below.
        details = rptcommon.getNodes((int)Convert.ToInt16(ddlCompany.SelectedValue), Convert.ToString(Session["LevelRights"]));

        ds_EmployeeAutoId1 = objManualEntryEventData.SelectEmpName(Convert.ToInt32(Session["EmpAutoId"]), txt_Ecode1.Text.Trim(), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), details, (int)Convert.ToInt16(ddlCompany.SelectedValue), "");

        empname1 = string.Empty;
        // When the lookup returns a table with no rows the code is not in this company; when it
        // returns no tables at all, empname1 stays empty.
        if (ds_EmployeeAutoId1.Tables.Count > 0)
        {
            if (ds_EmployeeAutoId1.Tables[0].Rows.Count > 0)
            {
                empname1 = ds_EmployeeAutoId1.Tables[0].Rows[0]["Employee_Id"].ToString();
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Employee1notexistinthiscompany",ci) + "');", true);
                return;
            }
        }

        ds_EmployeeAutoId2 = objManualEntryEventData.SelectEmpName(Convert.ToInt32(Session["EmpAutoId"]), txt_Ecode2.Text.Trim(), Convert.ToString(Session["UserGroupName"]), Session["GradeLevel"].ToString(), details, (int)Convert.ToInt16(ddlCompany.SelectedValue), "");

        empname2 = string.Empty;
        if (ds_EmployeeAutoId2.Tables.Count > 0)
        {
            if (ds_EmployeeAutoId2.Tables[0].Rows.Count > 0)
            {
                empname2 = ds_EmployeeAutoId2.Tables[0].Rows[0]["Employee_Id"].ToString();
            }
            else
            {
                System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_Employee2notexistinthiscompany", ci) + "');", true);
                return;
            }
        }
        ShiftOverlap = 0;
        // The window is the day before through the day after the exchange date, so
        // CheckOverLapping forces the exchange date itself to the new shift.
        DateTime tempDate1 = Edate1.AddDays(-1);
        DateTime tempDate2 = Edate1.AddDays(1);
        // Employee 1 would take employee 2's shift, and employee 2 below takes employee 1's.
        ShiftOverlap = CheckOverLapping(tempDate1, tempDate2, empname1, shiftId2);
        if (ShiftOverlap > 0)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ShiftOverLappedforEmployee1",ci) + "');", true);
            return;
        }
        ShiftOverlap = CheckOverLapping(tempDate1, tempDate2, empname2, shiftId1);
        if (ShiftOverlap > 0)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString("Msg_ShiftOverLappedforEmployee2",ci) + "');", true);
            return;
        }

        // Both employee ids, joined by ", ", are checked for leave or permission on the single
        // exchange date; a nonempty first cell is a resource key for the message to show.
        DataSet dscheckshift = objShiftAllocation.CheckLeaveAndPermissionWhileDeleteEmpShift(empname1 + ", " + empname2, gstrShiftFormat, gstrShiftFormat, "SEC");
        if (dscheckshift.Tables.Count > 0)
        {
            if (dscheckshift.Tables[0].Rows.Count > 0)
            {
                String strValue = System.Convert.ToString(dscheckshift.Tables[0].Rows[0][0]);
                if (strValue != string.Empty)
                {
                    System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "alert('" + rm.GetString(strValue,ci) + "');", true);
                    txt_E1Date.Focus();
                    return;
                }
            }
        }

        DataSet ds = new DataSet();
        YearSettingsEventData objyr = new YearSettingsEventData();
        ds = objyr.GetActiveYearSettings();
        // Without an active year setting the method returns with no message and no writes.
        if (ds.Tables[0].Rows.Count <= 0)
        {
            return;
        }
        int actyearsettingid = Convert.ToInt32(ds.Tables[0].Rows[0]["YearSettings_Id"]);
        int tempCheck = 0;
        // A temporary allocation row for the employee and month must exist before its day can be
        // updated, so one is inserted when the check returns 0.
        tempCheck = objShiftAllocation.CheckTempShiftAllocation(int.Parse(empname1), int.Parse(year2), int.Parse(month2));
        if (tempCheck == 0)
        {
            objShiftAllocation.InsertTempShiftAllocation(int.Parse(empname1), int.Parse(year2), int.Parse(month2), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate);
            obj.UpdateTempShift_ShiftExch(int.Parse(empname1), shiftId2, int.Parse(date2), int.Parse(month2), int.Parse(year2), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate);
        }
        else
        {
            obj.UpdateTempShift_ShiftExch(int.Parse(empname1), shiftId2, int.Parse(date2), int.Parse(month2), int.Parse(year2), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate);
        }
        // Same month start for employee 2's write; it matches sDate because both dates are equal.
        string sDate1 = month1 + "/1/" + year1;
         tempCheck = 0;
        tempCheck = objShiftAllocation.CheckTempShiftAllocation(int.Parse(empname2), int.Parse(year1), int.Parse(month1));
        if (tempCheck == 0)
        {
            objShiftAllocation.InsertTempShiftAllocation(int.Parse(empname2), int.Parse(year1), int.Parse(month1), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate1);
            obj.UpdateTempShift_ShiftExch(int.Parse(empname2), shiftId1, int.Parse(date1), int.Parse(month1), int.Parse(year1), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate1);
        }
        else
        {
            obj.UpdateTempShift_ShiftExch(int.Parse(empname2), shiftId1, int.Parse(date1), int.Parse(month1), int.Parse(year1), gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), sDate1);
            
        }
        
        // Records the exchange with both ids, each one's previous shift and the active year
        // setting.
        obj.InsertEmployeeShiftExchange(companyid, ExchangeDate, int.Parse(empname1), shiftId1, int.Parse(empname2), shiftId2, gintUserId, System.DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss tt"), actyearsettingid);

        // Clears the inputs before the success script runs.
        this.txt_E1ActualShift.Text = "";
        this.txt_E1Date.Text = "";
        this.txt_E2ActualShift.Text = "";
        this.txt_Ecode1.Text = "";
        this.txt_Ecode2.Text = "";

            string strMsg = "";
            strMsg += "<script language='javascript'>";

            strMsg = strMsg + "alert('" + rm.GetString("Alert_ShiftExchangedSuccessfully", ci) + "');";
            // location.replace moves to the list page without leaving this form in browser
            // history.
            strMsg += "location.replace('TA_UI_Transaction_ShiftExchangeList.aspx');";
            strMsg += "</script>";

            System.Web.UI.ScriptManager.RegisterStartupScript(this, GetType(), "Alert", strMsg, false);
    }


    protected void btn_Back_Click(object sender, EventArgs e)
    {
        // Returns to the shift exchange list without saving.
        Response.Redirect("TA_UI_Transaction_ShiftExchangeList.aspx");
    }
    
}
