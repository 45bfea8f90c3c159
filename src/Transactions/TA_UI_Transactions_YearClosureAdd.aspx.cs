/*
 * Closes the active leave year for one company and seeds each employee's leave policies for a
 * chosen following year. Page_Load loads the localized strings and the signed-in employee id. On
 * first load it fills the company and successive-year lists. On every request it rebuilds the
 * active year fields intYear, strYear and dtYearDetails, which the save handler and
 * CheckYearClosureExistOrNot depend on. btn_Save_Click first runs CheckYearClosureExistOrNot,
 * which passes its verdict through Session["NotSave"], then validates the selections and the
 * successive year. It then works through every employee and leave-type row, computing the
 * remaining balance, the carry-forward amount and half-day rounding, and writes the closure and
 * successive-year records. After a successful close it checks again so that Save is disabled.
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

/// <summary>
/// Page_Load, CheckPages and Message come from Base.BasePage; the fields below are rebuilt on each
/// request, since a page object only lives for one request.
/// </summary>
public class Transactions_TA_UI_Transactions_YearClosureAdd : Base.BasePage
{
    protected Label lbl_Header;
    protected SiteMapPath site;
    protected Label lbl_Error;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lblCompany;
    protected DropDownList ddlCompany;
    protected Label lbl_Year;
    protected Label lblYearSetting;
    protected Label lbl_ClosedDate;
    protected Label lblClosedDate;
    protected Label lbl_SuccessiveYear;
    protected DropDownList ddl_SuccessiveYear;
    protected UpdatePanel upOrgLevel;
    protected LinkButton btn_Save;
    protected LinkButton btn_Modify;

    /// <summary>
    /// rm and ci are set only when Session["Session_ActiveLanguage"] exists; every localized text
    /// on the page, including the alerts built in script, is read through them.
    /// </summary>
    ResourceManager rm; CultureInfo ci;
    /// <summary>
    /// Id of the signed-in employee, read from Session["EmpAutoID"]; it is passed as the acting
    /// user to every insert and update in the save handler.
    /// </summary>
    private int auEmployeeID;
    /// <summary>
    /// YearSettings_Id of the active year, taken from row 0 of the active year settings; it stays 0
    /// when there is no active year row.
    /// </summary>
    private int intYear;
    private int LevelId;
    /// <summary>
    /// Display text in the form "StartMonth StartYear - EndMonth EndYear"; it is shown in
    /// lblYearSetting and also stored by updateYearClosure.
    /// </summary>
    private string strYear;
    /// <summary>
    /// Both date fields are filled inside the save loop, just before each updateYearClosure call.
    /// </summary>
    private string StrCurrentDate;
    private string gstrDateFormat;
    EmployeeEventData objEmployee = new EmployeeEventData();
    YearClosureEventdata objYearclosure = new YearClosureEventdata();
    YearSettingsEventData objYearSettingsEventData = new YearSettingsEventData();
    Rpt_Common rptcommon = new Rpt_Common();
    cls_Common objcls_Common = new cls_Common();
    /// <summary>
    /// Active year data; the save handler reads FromDate and ToDate from row 0 of dtYearDetails,
    /// and Fromdate and Todate from row 0 of dsYeardetails for the worked-days count.
    /// </summary>
    private DataTable dtYearDetails = new DataTable();
    private DataSet dsYeardetails = new DataSet();

    /// <summary>
    /// The order of steps matters: the language check must set rm before anything is localized, the
    /// employee id must be read before any save, and fillYearSettingDetails must run on postbacks
    /// too so the save handler sees intYear and dtYearDetails.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        base.Page_Load(sender, e);
        if (!Page.IsPostBack)
        {
            base.CheckPages(0);
        }
        // Response.Redirect with only a URL ends the response, so the code below does not run when
        // the language or the employee id is missing.
        if (Session["Session_ActiveLanguage"] == null)
        {
            Response.Redirect("../index.aspx");
        }
        else
        {
            String langCode = Convert.ToString(Session["Session_ActiveLanguage"]);
            // The session value itself is the resource base name (the save handler compares it
            // with "Resources.Resource_EN" and "Resources.Resource_AR"), looked up in the
            // App_GlobalResources assembly.
            rm = new ResourceManager(langCode, System.Reflection.Assembly.Load("App_GlobalResources"));
            ci = Thread.CurrentThread.CurrentCulture;
            this.site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
            LoadStrings(ci);
        }
        try
        {
            // A missing Session["EmpAutoID"] makes ToString throw, and the catch sends the user
            // back to the index page.
            auEmployeeID = Convert.ToInt32(Session["EmpAutoID"].ToString());
        }
        catch
        {
            Response.Redirect("../Index.aspx");
        }

        if (!IsPostBack)
        {
            objcls_Common.menu("ExportTran", "62");
            // The lists are bound only on first load; later postbacks keep the items and the
            // selections the controls carry between requests.
            CompanyBinding();
            loadyearsettings();
        }

        // Runs on every request, because the active year fields are plain members that are lost
        // between requests and btn_Save_Click reads them.
        fillYearSettingDetails();
        // The closed date is the current server time in the session's date pattern; the save
        // handler reads this label text back as the closing date.
        lblClosedDate.Text = System.DateTime.Now.ToString(Session["MDateFormat"].ToString());

        if (Session["parentLevelId"] != null)
        {
            LevelId = Convert.ToInt32(Session["parentLevelId"]);
        }
        String strjs = "";
        strjs = strjs + "<script language='javascript'>";
        // Passes the two localized validation texts to the client function SetAlertMessages, which
        // the page's script uses for its own checks.
        strjs = strjs + "SetAlertMessages('" + rm.GetString("Alert_SelectSuccessiveYear", ci) + "','" + rm.GetString("Alert_Select_Company", ci) + "');";
        strjs = strjs + "</script>";
        Page.RegisterStartupScript("SetAlertMessages", strjs);
        // If the user cancels the confirm dialog, the handler returns false and no postback
        // happens, so btn_Save_Click never runs.
        btn_Save.Attributes.Add("onclick", "javascript:return confirm('" + rm.GetString("Alert_AreyousuretoclosetheYear", ci) + "')");
        lbl_Error.Text = "";
    }


    /// <summary>
    /// Fills ddlCompany with the companies allowed for the session's user group and level rights. A
    /// "Select" item with value "0" is put on top, and btn_Save_Click treats "0" as no company. If
    /// nothing comes back, the list stays empty, its SelectedValue is "", and
    /// CheckYearClosureExistOrNot then does nothing.
    /// </summary>
    private void CompanyBinding()
    {
        DataSet ds = new DataSet();
        ShiftEvenData objData = new ShiftEvenData();
        // Session["LevelRights"] is read with ToString, so a missing value throws here instead of
        // sending an empty filter.
        ds = objData.SelectCompany(Convert.ToString(Session["UserGroupName"]), Session["LevelRights"].ToString(), 0);

        if (ds != null)
        {
            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlCompany.DataSource = ds; ddlCompany.DataTextField = "CompanyName"; ddlCompany.DataValueField = "CompanyId"; ddlCompany.DataBind();
                ListItem lst = new ListItem();
                lst.Value = "0";
                lst.Text = rm.GetString("Select", ci);
                ddlCompany.Items.Insert(0, lst);
                foreach (ListItem lst1 in ddlCompany.Items)
                {
                    // The title attribute shows each item's full text as a tooltip, for names cut
                    // off by the list width.
                    lst1.Attributes.Add("title", lst1.Text);
                }
            }
        }
    }

    /// <summary>
    /// Loads the active year setting and keeps only its first row. When there is no row, intYear
    /// stays 0 and the browser is sent to the organization year setting page after an alert.
    /// </summary>
    private void fillYearSettingDetails()
    {
        try
        {
            dsYeardetails = objYearSettingsEventData.GetActiveYearSettings();

            // With no table returned, dtYearDetails keeps its earlier value, which on a fresh
            // request is the empty table built by the field initializer, so the else branch below
            // runs.
            if (dsYeardetails.Tables.Count > 0)
            {
                dtYearDetails = dsYeardetails.Tables[0];
            }

        }
        catch (Exception ex)
        {
            throw ex;
        }

        if (dtYearDetails.Rows.Count > 0)
        {
            strYear = dtYearDetails.Rows[0]["StartMonth"].ToString() + " " + dtYearDetails.Rows[0]["StartYear"].ToString() + " - " + dtYearDetails.Rows[0]["EndMonth"].ToString() + " " + dtYearDetails.Rows[0]["EndYear"].ToString();
            lblYearSetting.Text = strYear;
            intYear = Convert.ToInt32(dtYearDetails.Rows[0]["YearSettings_Id"]);
        }
        else
        {
            String strjs = "";
            strjs = strjs + "<script language='javascript'>";
            // location.replace loads the year setting page without keeping this page in the
            // browser history.
            strjs = strjs + "alert('" + rm.GetString("Msg_DefineYearSettinginOrganizationSettings", ci) + "')" + ";" + "location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strjs = strjs + "</script>";
            Page.RegisterStartupScript("AlertYearClosure", strjs);
        }
    }
    /// <summary>
    /// Closes the active year in a fixed order: existing-closure check, company and successor
    /// checks, pending-records check, successor date checks, and the employee count call. Then come
    /// one pass that deletes successor-year policies and one pass that writes closure and
    /// successor-year data per employee and leave type. Any failed check shows a message and
    /// returns before anything is written.
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        // With needMessage true, an existing closure shows a message and sets Session["NotSave"]
        // to "Yes", which the next check reads. When the company value is empty, the flag keeps
        // whatever value an earlier request left.
        CheckYearClosureExistOrNot(true);

        //Leavetype
        float LeaveTypeCount = 0;

        //SuccessiveYear,  Org Id
        int SuccessiveYear = 0;
        int OrglevelID = 0;
        if (Convert.ToString(Session["NotSave"]) == "Yes")
            return;
        // "0" is the "Select" placeholder added by CompanyBinding.
        if (ddlCompany.SelectedValue != "0")
        { OrglevelID = Convert.ToInt32(ddlCompany.SelectedValue); }
        else
        {
            lbl_Error.Text = rm.GetString("Alert_Select_Company", ci); return;
        }

        //chk current and successive year selected m/c
        if (ddl_SuccessiveYear.SelectedIndex <= 0)
        {
            lbl_Error.Text = rm.GetString("Alert_SelectSuccessiveYear", ci); return;
        }
        // Picking the active year itself as the successor only shows a message; all the closing
        // work is in the else branch.
        if (Convert.ToInt32(ddl_SuccessiveYear.SelectedValue) == intYear)
        {
            base.Message(rm.GetString("Msg_CurrentYearSuccessiveYearshouldnotbesame", ci));
        }
        else
        {
            //ds employee leaverequest details if pending
            string resultmessage = objYearclosure.SelectLICPendingForwardedRecords_YearClosure(Convert.ToInt32(ddlCompany.SelectedValue), intYear);

            if (resultmessage != string.Empty)
            {
                string strjs = "<script language='javascript' type='text/javascript'>";
                strjs = strjs + "alert('" + resultmessage + "');";
                strjs += " </script>";
                this.RegisterStartupScript("setScript", strjs);
            }
            else
            {

                //Check successive year valid or not
                SuccessiveYear = Convert.ToInt32(ddl_SuccessiveYear.SelectedValue);
                // If the successor lookup returns no table or no row, both date checks are skipped
                // and the closing continues.
                DataSet dsSuccessiveYear = objYearSettingsEventData.GetYearSettingsByID(SuccessiveYear);
                if (dsSuccessiveYear != null && dsSuccessiveYear.Tables.Count > 0)
                    if (dsSuccessiveYear.Tables[0].Rows.Count > 0)
                    {
                        string yearsettingIds = string.Empty;
                        // Both ids are joined with a comma, for example successor 7 and active 5
                        // give "7,5".
                        yearsettingIds = yearsettingIds +SuccessiveYear + "," + intYear;
                        // Both dates are cut to the date part by a round trip through
                        // ToShortDateString. The successor's start is compared with the active
                        // year's end.
                        DateTime sSFromdate = DateTime.Parse(Convert.ToDateTime(dsSuccessiveYear.Tables[0].Rows[0]["fromdate"]).ToShortDateString());
                        DateTime sSTodate = DateTime.Parse(Convert.ToDateTime(dtYearDetails.Rows[0]["ToDate"]).ToShortDateString());
                        int resultMsg = objYearSettingsEventData.CheckYearSettingExistsWhileYearClosing(sSFromdate.ToString(), sSTodate.ToString(), yearsettingIds);

                        // Any count above zero from the existence check stops the save with a
                        // wrong-successor message.
                        if (resultMsg > 0)
                        {
                            base.Message(rm.GetString("Msg_SelectedSuccessiveYeariswrong", ci));
                            return;
                        }
                        // The successor must not start before the active year ends; equal dates
                        // pass this check.
                        if (sSFromdate < sSTodate)
                        {
                            base.Message(rm.GetString("Msg_SuccessiveYearshouldbegreaterthanCurrentYear", ci));
                            return;
                        }
                    }

                if (OrglevelID != 0)
                {

                    DataSet dsEmployee = new DataSet();
                    DataSet dsLeavetype = new DataSet();
                    LeaveEventData objLeaveEventData = new LeaveEventData();
                    string strLeaverequestids = string.Empty;

                    //orgnodes
                    string nodesId = rptcommon.getNodes(OrglevelID, Convert.ToString(Session["LevelRights"]));

                    // Active year bounds with the time of day removed, passed to the
                    // language-specific count call.
                    DateTime gsFromDate = DateTime.Parse(Convert.ToDateTime(dtYearDetails.Rows[0]["FromDate"]).ToShortDateString());
                    DateTime gsToDate = DateTime.Parse(Convert.ToDateTime(dtYearDetails.Rows[0]["ToDate"]).ToShortDateString());

                    string MesgStr = string.Empty;
                        

                    // The count call is picked by the session language; for any language other
                    // than the English and Arabic resource sets, neither call runs.
                    if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_EN")
                    {
                        MesgStr = objYearclosure.ProcessDataCountEmployeesYearClsoure(nodesId, gsFromDate, gsToDate, string.Empty, Convert.ToString(Session["UserGroupName"]), OrglevelID);
                    }
                    else if (Convert.ToString(Session["Session_ActiveLanguage"]) == "Resources.Resource_AR")
                    {
                        MesgStr = objYearclosure.ProcessDataCountEmployeesYearClsoure_Arabic(nodesId, gsFromDate, gsToDate, string.Empty, Convert.ToString(Session["UserGroupName"]), OrglevelID);                
                    }

                    MesgStr = string.Empty;
                    if (MesgStr != string.Empty)
                    {
                        base.Message(MesgStr);
                    }
                    else
                    {

                        //get leave types
                        dsLeavetype = objLeaveEventData.SelectLeaveTypeDetails(strLeaverequestids);
                        string StrLeaveid = string.Empty;
                        string varLeaveType = string.Empty;
                        if (dsLeavetype.Tables.Count > 0)
                        {
                            if (dsLeavetype.Tables[0].Rows.Count > 0)
                            {
                                // Builds a quoted, comma-separated list of leave type names: rows
                                // A then B give 'A' after the first row and 'A','B' after the
                                // second. A policy whose Leave flag is set counts these types as
                                // worked days.
                                foreach (DataRow DRleave in dsLeavetype.Tables[0].Rows)
                                {
                                    if (varLeaveType != string.Empty)
                                    {
                                        varLeaveType = varLeaveType + ",'" + DRleave["LeaveType"].ToString();
                                    }
                                    else
                                    {
                                        varLeaveType = "'" + DRleave["LeaveType"].ToString();
                                    }
                                    varLeaveType += "'";
                                }
                            }
                        }

                        //get complete employee details
                        dsEmployee = objYearclosure.selectYearClosuredetails(intYear, OrglevelID.ToString(), Convert.ToString(Session["UserGroupName"]));
                        DataSet dsLeave = new DataSet();
                        DataTable dt = new DataTable();
                        if (dsEmployee != null)
                        {
                            // Tables[0] is read without a count check, so a dataset with no tables
                            // throws here.
                            dt = dsEmployee.Tables[0];
                            if (dt.Rows.Count > 0)
                            {
                                foreach (DataRow dr in dt.Rows)
                                {
                                    // An employee's successive-year leave policies are deleted before
                                    // any new ones are inserted, only when a row of theirs has a leave
                                    // type of their leave details: the loop below rebuilds them from those rows.
                                    int inEmployeeId = Convert.ToInt32(dr["Employee_Id"]);
                                    if (objYearclosure.selectLeavedetails_Yearclosure(inEmployeeId, intYear).Tables[0].Select("LeaveType_Id = " + Convert.ToInt32(dr["LeaveTypeID"])).Length > 0)
                                        objEmployee.delete_EmployeeLeavePolicy(inEmployeeId, Convert.ToInt32(ddl_SuccessiveYear.SelectedValue));
                                }
                                // The delete pass finishes before this loop starts. If deleting
                                // were folded into this loop, a later row of the same employee
                                // would remove policies that an earlier row had just inserted.
                                bool yearClosed = false;
                                foreach (DataRow dr in dt.Rows)
                                {
                                    LeaveTypeCount = 0;
                                    int inEmployeeId = Convert.ToInt32(dr["Employee_Id"]);
                                    int inLeaveTypeId = Convert.ToInt32(dr["LeaveTypeID"]);
                                    int inOrgLevelId = Convert.ToInt32(dr["OrgLevelID"]);
                                    //get employee n leavetype details
                                    dsLeave = objYearclosure.selectLeavedetails_Yearclosure(inEmployeeId, intYear);

                                    Boolean chkempexist = false;


                                    // Check employee and leave type ok?
                                    foreach (DataRow dre in dsLeave.Tables[0].Rows)
                                    {
                                        if (inLeaveTypeId == Convert.ToInt32(dre["LeaveType_Id"]))
                                        {
                                            chkempexist = true;
                                        }
                                    }
                                    if (chkempexist)
                                    {
                                        //if true get the employee leave details
                                        yearClosed = true;
                                        // A null balance column counts as 0 in every sum below.
                                        float fltCarry = 0, fltBorrow = 0, fltCurrentQuota = 0, fltAvailLeave = 0, fltLeaveCount = 0, fltLeaveTaken = 0, fltEncash = 0;
                                        double dblAvailLeave;
                                        // now update data
                                        if (dr["Carry_PrevYear"] == System.DBNull.Value)
                                        {
                                            fltCarry = 0;
                                        }
                                        else
                                        {
                                            fltCarry = Convert.ToSingle(dr["Carry_PrevYear"].ToString());
                                        }
                                        if (dr["Borrow_NextYear"] == System.DBNull.Value)
                                        {
                                            fltBorrow = 0;
                                        }
                                        else
                                        {
                                            fltBorrow = Convert.ToSingle(dr["Borrow_NextYear"].ToString());
                                        }
                                        if (dr["Current_Quota"] == System.DBNull.Value)
                                        {
                                            fltCurrentQuota = 0;
                                        }
                                        else
                                        {
                                            fltCurrentQuota = Convert.ToSingle(dr["Current_Quota"].ToString());
                                        }
                                        if (dr["Available_Leaves"] == System.DBNull.Value)
                                        {
                                            fltAvailLeave = 0;
                                        }
                                        else
                                        {
                                            fltAvailLeave = Convert.ToSingle(dr["Available_Leaves"].ToString());
                                        }

                                        //New Leave Taken Formula
                                        if (dr["Leave_Taken"] == System.DBNull.Value)
                                        {
                                            fltLeaveTaken = 0;
                                        }
                                        else
                                        {
                                            fltLeaveTaken = Convert.ToSingle(dr["Leave_Taken"].ToString());
                                        }

                                        if (dr["Encashment"] == System.DBNull.Value)
                                        {
                                            fltEncash = 0;
                                        }
                                        else
                                        {
                                            fltEncash = Convert.ToSingle(dr["Encashment"].ToString());
                                        }

                                        //New calculation to find Available Leaves

                                        float TotLeaveAvail = fltCarry + fltBorrow + fltCurrentQuota;
                                        float TotLeaveTaken = fltLeaveTaken + fltEncash;
                                        //Complex Formula for finding Available Leaves
                                        float ComplexTotLeaveAvail = TotLeaveAvail - (fltLeaveTaken + fltEncash);
                                        fltAvailLeave = ComplexTotLeaveAvail;

                                        // Session["MDateFormat"] is the same pattern used to write
                                        // lblClosedDate in Page_Load, so the label text can be
                                        // read back with it.
                                        gstrDateFormat = Session["MDateFormat"].ToString();

                                        //Getting Value for Dynamic StrCurrentDate

                                        StrCurrentDate = lblClosedDate.Text;
                                        // The label text is in the session's format;
                                        // DateConvertion is given that format and rewrites the
                                        // text before it is stored.
                                        StrCurrentDate = objcls_Common.DateConvertion(gstrDateFormat, StrCurrentDate);

                                        // The closure record gets the balance as computed above,
                                        // before the policy rules and half-day rounding;
                                        // InsertAfterYearClosure later gets the adjusted value.
                                        objYearclosure.updateYearClosure(inOrgLevelId, inEmployeeId, intYear, inLeaveTypeId, fltAvailLeave, strYear, StrCurrentDate, auEmployeeID);

                                        //logic for carry to next year
                                        //check policy carry to next year or not ok
                                        float carryfwdLeaveCount = 0;
                                        DataTable dtEmpPolicy = new DataTable();
                                        int policyId = 0;
                                        if (dsLeave != null)
                                        {
                                            dtEmpPolicy = dsLeave.Tables[0];
                                            if (dtEmpPolicy.Rows.Count > 0)
                                            {
                                                //if yes then 
                                                foreach (DataRow drEmpPolicy in dtEmpPolicy.Rows)
                                                {
                                                    policyId = Convert.ToInt32(drEmpPolicy["Policy_Id"]);
                                                    LeaveTypeCount = Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]);
                                                    String strLeavety = string.Empty;
                                                    // Only the policy row for this row's leave type
                                                    // drives the carry-forward rules.
                                                    if (Convert.ToInt32(drEmpPolicy["LeaveType_Id"]) == inLeaveTypeId)
                                                    {
                                                        // When the policy does not carry to the next year,
                                                        // the balance drops to 0 before any caps apply.
                                                        if (Convert.ToBoolean(drEmpPolicy["Carry_ToNextYear"]) == false)
                                                        {
                                                            fltAvailLeave = 0;
                                                        }

                                                        //ok now check calculation factor
                                                        if (drEmpPolicy["Calc_Factor"].ToString() != "0" && drEmpPolicy["Calc_Factor"].ToString() != "0.0")
                                                        {


                                                            DateTime dtfromdate, dttodate;
                                                            // The counting window is the active year, read from
                                                            // the same first row that fillYearSettingDetails
                                                            // used.
                                                            dtfromdate = DateTime.Parse(dsYeardetails.Tables[0].Rows[0]["Fromdate"].ToString());

                                                            dttodate = DateTime.Parse(dsYeardetails.Tables[0].Rows[0]["Todate"].ToString());

                                                            // The day kinds to count are built from the policy
                                                            // flags. For example, Leave false, WeekDays true and
                                                            // Holidays true give 'Present','Holiday','RH'.
                                                            if (drEmpPolicy["Leave"].ToString() == "False")
                                                            {
                                                                strLeavety = string.Empty;
                                                            }
                                                            else
                                                            {
                                                                strLeavety = varLeaveType;
                                                            }
                                                            if (drEmpPolicy["WeekDays"].ToString() != "False")
                                                            {
                                                                strLeavety = AppendType(strLeavety, "Present");
                                                            }
                                                            if (drEmpPolicy["WeekOff"].ToString() != "False")
                                                            {
                                                                strLeavety = AppendType(strLeavety, "Weekly Off"); ;
                                                            }
                                                            if (drEmpPolicy["Holidays"].ToString() != "False")
                                                            {
                                                                strLeavety = AppendType(strLeavety, "Holiday");
                                                                strLeavety = AppendType(strLeavety, "RH"); 
                                                            }

                                                            // dblAvailLeave receives the number of the
                                                            // employee's days that fall in the chosen kinds
                                                            // within the active year, not a leave balance.
                                                            dblAvailLeave = objEmployee.GetEmployeeWorkedDays(dr["Employee_Id"].ToString(), strLeavety, dtfromdate.ToShortDateString(), dttodate.ToShortDateString());

                                                            //ok now check min. no of working days
                                                            if (drEmpPolicy["MinWorkDays"] != System.DBNull.Value && drEmpPolicy["MinWorkDays"].ToString() != string.Empty && drEmpPolicy["MinWorkDays"].ToString() != "0" && drEmpPolicy["MinWorkDays"].ToString() != "0.0")
                                                            {
                                                                // For example, 240 counted days with MinWorkDays 200
                                                                // and Calc_Factor 20 earn 240 / 20 = 12 days; 180
                                                                // counted days earn nothing.
                                                                if ((dblAvailLeave) >= Convert.ToSingle(drEmpPolicy["MinWorkDays"]))
                                                                {
                                                                    //if working days greater or equal to min working days set 
                                                                    //then get leave avail / calculation factor

                                                                    carryfwdLeaveCount = (float)dblAvailLeave / Convert.ToSingle(drEmpPolicy["Calc_Factor"]);
                                                                    //if available leaves greater than max days acc set the max.leaves count
                                                                    if ((Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]) != 0))
                                                                    {
                                                                        if (fltAvailLeave > Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]))
                                                                        {
                                                                            fltAvailLeave = Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]);
                                                                        }
                                                                    }
                                                                    fltLeaveCount = carryfwdLeaveCount;
                                                                    //if carryfwdleavecount greater than max days acc set the max.leaves count
                                                                    if ((Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]) != 0))
                                                                    {
                                                                        // If the earned days pass the cap, the balance is
                                                                        // set to the cap and both the earned count and the
                                                                        // carry-forward drop to 0. With cap 10 and 12 earned
                                                                        // days, the results are 10, 0 and 0.
                                                                        if (fltLeaveCount > Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]))
                                                                        {
                                                                            fltAvailLeave = Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]);
                                                                            fltLeaveCount = 0;
                                                                            carryfwdLeaveCount = fltLeaveCount;
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    //if no update carryfoward to 0.
                                                                    carryfwdLeaveCount = 0;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                //if no update carryfoward to 0.
                                                                carryfwdLeaveCount = 0;
                                                            }
                                                        }
                                                        else
                                                        {

                                                            //if no then 
                                                            //get the max.applicable leaves
                                                            carryfwdLeaveCount = Convert.ToSingle(drEmpPolicy["MaxDays_applicable"]);

                                                            fltLeaveCount = carryfwdLeaveCount;
                                                            //if carryfwdleavecount greater than max days acc set the max.leaves count
                                                            if ((Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]) != 0))
                                                            {
                                                                // When the applicable days exceed the cap, only the
                                                                // remaining balance is capped, and only if the
                                                                // policy carries to the next year. With applicable
                                                                // 30, cap 20 and carry allowed, the balance becomes
                                                                // 20 and the carry-forward stays 30.
                                                                if (fltLeaveCount > Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]))
                                                                {
                                                                    if (Convert.ToBoolean(drEmpPolicy["Carry_ToNextYear"]))
                                                                        fltAvailLeave = Convert.ToSingle(drEmpPolicy["MaxDays_Acc"]);
                                                                    fltLeaveCount = carryfwdLeaveCount;
                                                                    carryfwdLeaveCount = fltLeaveCount;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        //Year Closure Add
                                        // duplicate policy

                                        DataSet dsSuccessiveYearDetails = objYearSettingsEventData.GetYearSettingsByID(Convert.ToInt32(ddl_SuccessiveYear.SelectedValue));

                                        string bef_Fromdate = dsSuccessiveYearDetails.Tables[0].Rows[0]["Fromdate"].ToString();
                                        string bef_ToDate = dsSuccessiveYearDetails.Tables[0].Rows[0]["Todate"].ToString();

                                        // Insert employee leave policy 
                                        objYearclosure.InsertLeavePolicyYearClosure(inEmployeeId, policyId, bef_Fromdate, bef_ToDate, auEmployeeID, Convert.ToInt32(ddl_SuccessiveYear.SelectedValue));

                                        //after insert or update to retrieve the employee leave policy just inserted for the successive year
                                        int intmaxEmployeeLeavepolicy = objEmployee.select_MaxEmpLeavepolicyIDUpdated(Convert.ToDateTime(bef_Fromdate).ToString("yyyy-MM-dd"), Convert.ToDateTime(bef_ToDate).ToString("yyyy-MM-dd"), inEmployeeId);

                                        //'find decimal vals
                                        int decimalval = 0;
                                        char delimiter = '.';
                                        // The three values are rounded to half days using their
                                        // text form. The digits after the point are read as a
                                        // whole number by DecimalChecker; digits that start with 0
                                        // are dropped. For example, 2.3 becomes
                                        // 2, 2.5 becomes 2.5, 2.25 becomes 2.5, and 2.7 becomes 3.
                                        // A value with no decimal part stays as it is.
                                        string[] substrings = Convert.ToString(fltLeaveCount).Split(delimiter);
                                        if (substrings.Length > 1)
                                        {
                                            // More traced values: 2.45 gives 45, a multiple of 5,
                                            // so it becomes 2.5; 2.48 gives 48 and becomes 3; 2.05
                                            // starts with 0 and becomes 2.
                                            decimalval = substrings[1].StartsWith("0") ? -1 : DecimalChecker(Convert.ToInt32(substrings[1]));
                                            if(decimalval < 0)
                                            {
                                                fltLeaveCount = Convert.ToSingle(substrings[0]);
                                            }
                                            else if (decimalval == 0)
                                            {
                                                int intno = Convert.ToInt32(substrings[0]);
                                                // Negative values move away from zero. For example,
                                                // -2.5 gives whole part -2 and becomes -2.5, and
                                                // -2.7 becomes -3.
                                                if (intno < 0)
                                                {
                                                    fltLeaveCount = intno - 0.5F;
                                                }
                                                else
                                                {
                                                    fltLeaveCount = intno + 0.5F;
                                                }
                                            }
                                            else if (decimalval > 0)
                                            {
                                            
                                                    int intno = Convert.ToInt32(substrings[0]);
                                                    if (intno < 0)
                                                    {
                                                        fltLeaveCount = intno - 1;
                                                    }
                                                    else
                                                    {
                                                        fltLeaveCount  = intno + 1;
                                                    }
                                            
                                            }
                                        
                                        }
                                        string[] substrings1 = Convert.ToString(fltAvailLeave).Split(delimiter);
                                        if (substrings1.Length > 1)
                                        {
                                            decimalval = substrings1[1].StartsWith("0") ? -1 : DecimalChecker(Convert.ToInt32(substrings1[1]));
                                            if (decimalval < 0)
                                            {
                                                fltAvailLeave = Convert.ToSingle(substrings1[0]);
                                            }
                                            else if (decimalval == 0)
                                            {
                                                int intno = Convert.ToInt32(substrings1[0]);
                                                // Here the sign is taken from fltAvailLeave itself.
                                                // So -0.5, whose whole part "-0" reads as 0, becomes
                                                // -0.5, and -0.7 becomes -1.
                                                if (fltAvailLeave < 0)
                                                {
                                                    fltAvailLeave = intno - 0.5F;
                                                }
                                                else
                                                {
                                                    fltAvailLeave = intno + 0.5F;
                                                }
                                            }
                                            else if (decimalval > 0)
                                            {

                                                int intno = Convert.ToInt32(substrings1[0]);
                                                if (fltAvailLeave < 0)
                                                {
                                                    fltAvailLeave = intno - 1;
                                                }
                                                else
                                                {
                                                    fltAvailLeave = intno + 1;
                                                }

                                            }
                                        }
                                        // The carry-forward count goes through the same rounding,
                                        // with the sign taken from its whole part.
                                        string[] substrings2 = Convert.ToString(carryfwdLeaveCount).Split(delimiter);
                                        if (substrings2.Length > 1)
                                        {
                                            decimalval = substrings2[1].StartsWith("0") ? -1 : DecimalChecker(Convert.ToInt32(substrings2[1]));
                                            if (decimalval < 0)
                                            {
                                                carryfwdLeaveCount = Convert.ToSingle(substrings2[0]);
                                            }
                                            else if (decimalval == 0)
                                            {
                                                int intno = Convert.ToInt32(substrings2[0]);
                                                if (intno < 0)
                                                {
                                                    carryfwdLeaveCount = intno - 0.5F;
                                                }
                                                else
                                                {
                                                    carryfwdLeaveCount = intno + 0.5F;
                                                }
                                            }
                                            else if (decimalval > 0)
                                            {

                                                int intno = Convert.ToInt32(substrings2[0]);
                                                if (intno < 0)
                                                {
                                                    carryfwdLeaveCount = intno - 1;
                                                }
                                                else
                                                {
                                                    carryfwdLeaveCount = intno + 1;
                                                }

                                            }
                                        }


                                        // The detail row stores the rounded carry-forward for this
                                        // leave type under the successor-year policy found above.
                                        objEmployee.InsertEmpLeavePolicyDetails(inEmployeeId, intmaxEmployeeLeavepolicy, policyId, inLeaveTypeId, Convert.ToDecimal(carryfwdLeaveCount), auEmployeeID);

                                        //insert success year process table 
                                        objYearclosure.InsertAfterYearClosure(Convert.ToInt32(ddl_SuccessiveYear.SelectedValue), inOrgLevelId, inEmployeeId, inLeaveTypeId, fltAvailLeave, carryfwdLeaveCount, fltLeaveCount, auEmployeeID);
                                    }
                                }
                                // yearClosed is true once any row matched a policy. The check with
                                // needMessage false then finds the new closure and disables Save.
                                if (yearClosed)
                                {
                                    string strjs = "<script language='javascript'>";
                                    strjs = strjs + "alert('" + rm.GetString("Alert_YearclosedSuccessfully",ci) + "')";
                                    strjs = strjs + "</script>";
                                    Page.RegisterStartupScript("alert", strjs);
                                    CheckYearClosureExistOrNot(false);
                                }
                                else
                                {
                                    // Employees were found, but none of their rows matched a leave
                                    // policy, so nothing was written.
                                    string strjs = "<script language='javascript'>";
                                    strjs = strjs + "alert('"+ rm.GetString("Alert_Theselectedleveldoesnothaveleavedetails",ci) + "')";
                                    strjs = strjs + "</script>";
                                    Page.RegisterStartupScript("alert", strjs);

                                }
                            }
                            else
                            {
                                // The same message covers an empty table and a null dataset.
                                string strjs = "<script language='javascript'>";
                                strjs = strjs + "alert('" + rm.GetString("Alert_Theselectedleveldoesnothaveemployeedetails",ci) + "')";
                                strjs = strjs + "</script>";
                                Page.RegisterStartupScript("alert", strjs);
                            }
                        }
                        else
                        {
                            string strjs = "<script language='javascript'>";
                            strjs = strjs + "alert('" + rm.GetString("Alert_Theselectedleveldoesnothaveemployeedetails",ci) + "')";
                            strjs = strjs + "</script>";
                            Page.RegisterStartupScript("alert", strjs);
                        }
                    }
                }
                else
                {
                    base.Message(rm.GetString("Alert_Selectallorganizationlevels",ci));

                }
            }
    }
    }

    /// <summary>
    /// Classifies the digits after the decimal point, read as a whole number. Values below 5 give
    /// -1, which rounds down to the whole part. Multiples of 5 from 5 upward give 0, which means a
    /// half day. Every other value gives 1, which rounds up. For example, 3 gives -1, 5 and 25 give
    /// 0, and 7 and 48 give 1.
    /// </summary>
    private int DecimalChecker(int iValue)
    {
        int res = -1; //<0
        int val = 0;
        if (iValue < 5)
            res = -1;
        else
        {
            // iValue is at least 5 here, so the remainder is never negative and the last branch
            // covers every non-zero remainder.
            val = iValue % 5;
            if (val == 0)
                res = 0; 
            else if (val > 0)
                res = 1;
        }
        return res;
    }

    /// <summary>
    /// Adds a quoted status word to a comma-separated list, for example "" with Present gives
    /// 'Present', then Holiday gives 'Present','Holiday'. IndexOf is a plain substring test, so a
    /// list that already holds any text containing the word is returned unchanged.
    /// </summary>
    private string AppendType(string leaveType, string statusType )
    {
        if (leaveType.IndexOf(statusType) == -1)
        {
            if (leaveType == string.Empty)
                leaveType = leaveType + "'" + statusType + "'";
            else
                leaveType = leaveType + "," + "'" + statusType + "'";
        }
        return leaveType;
    }

    /// <summary>
    /// Fills ddl_SuccessiveYear with every year setting: YearSetting is shown and YearSettings_Id
    /// is the value that btn_Save_Click converts to an int.
    /// </summary>
    protected void loadyearsettings()
    {
        try
        {
            DataSet dsYear = new DataSet();
            dsYear = objYearSettingsEventData.GetYearsettings();
            ddl_SuccessiveYear.DataTextField = "YearSetting";
            ddl_SuccessiveYear.DataValueField = "YearSettings_Id";
            ddl_SuccessiveYear.DataSource = dsYear.Tables[0];
            ddl_SuccessiveYear.DataBind();
            // The "Select" item has no numeric value. Saving while it is selected is stopped in
            // btn_Save_Click.
            ddl_SuccessiveYear.Items.Insert(0, rm.GetString("Select", ci));
            foreach (ListItem lst1 in ddl_SuccessiveYear.Items)
            {
                lst1.Attributes.Add("title", lst1.Text);
            }
        }
        catch
        {
        }
    }
    /// <summary>
    /// Sets the localized captions. The button texts start with two non-breaking spaces to keep a
    /// gap next to their icons.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        this.lbl_Header.Text = rm.GetString("UserGroups_YearClosure", ci);
        this.lbl_Year.Text = rm.GetString("PayrollProcess_Year", ci);
        this.lbl_ClosedDate.Text = rm.GetString("PayrollProcess_ClosedDate", ci);
        this.btn_Save.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        this.btn_Modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Modify", ci);
        this.lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        this.lbl_SuccessiveYear.Text = rm.GetString("Transaction_SucessiveYear", ci);
        this.lblCompany.Text = rm.GetString("EntranceMaster_Company", ci);
    }
    /// <summary>
    /// Leaves this page for the modify page; nothing here is saved.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        Response.Redirect("TA_UI_Transactions_YearClosureModify.aspx");

    }
    /// <summary>
    /// The check uses the selected company and the active year, not the chosen successor, so
    /// changing the successor only refreshes the Save button state.
    /// </summary>
    protected void ddl_SuccessiveYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckYearClosureExistOrNot(false);
    }
    /// <summary>
    /// Loads the company's closure detail rows for the active year and asks, per row's OrgLevelId,
    /// whether a closure already exists, stopping at the first hit. With needMessage true, a hit
    /// shows a message and sets Session["NotSave"] to "Yes" without touching the button; with
    /// false, it disables Save. No hit enables Save. The flag is reset to "" at the start of each
    /// check with a company value.
    /// </summary>
    public void CheckYearClosureExistOrNot(bool needMessage)
    {
        if (ddlCompany.SelectedValue != string.Empty)
        {
            Session["NotSave"] = "";

            // With the "Select" company, "0" is passed as the organization value.
            DataSet dsEmployee = objYearclosure.selectYearClosuredetails(intYear, Convert.ToString(ddlCompany.SelectedValue), Convert.ToString(Session["UserGroupName"]));
            DataTable dt = dsEmployee.Tables[0];
            bool blnExists = false;
            int i;
            for (i = 0; i < dt.Rows.Count; i++)
            {
                int inttRes = Convert.ToInt32(objYearclosure.CheckYearClosureExistOrNot(Convert.ToInt32(dt.Rows[i]["OrgLevelId"]),intYear));
                if (inttRes > 0)
                {
                    blnExists = true;
                    break;


                }

            }

            if (blnExists)
            {
                if (needMessage)
                {
                    base.Message(rm.GetString("YearClosure_Already_Exists", ci));
                    Session["NotSave"] = "Yes";

                }
                else
                    btn_Save.Enabled = false;
            }
            else
            {
                btn_Save.Enabled = true;
            }
        }
    }
    /// <summary>
    /// After the company check, the client function LoadDropdown is registered to run once the page
    /// or partial update has loaded.
    /// </summary>
    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        CheckYearClosureExistOrNot(false);
        ScriptManager.RegisterStartupScript(Page, GetType(), "showalert", "LoadDropdown()", true);
    }

}
