using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using System.Reflection;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

public partial class Masters_TA_UI_Master_EmployeeAdd : Base.BasePage
{

    #region Variables

    /// <summary>
    /// Data-access object behind nearly every employee read and write in this class; one instance
    /// per request, shared by all methods.
    /// </summary>
    EmployeeEventData objEmployee = new EmployeeEventData();
    cls_Common objcommon = new cls_Common();
    LeaveEventData objLeave = new LeaveEventData();
    cls_Master_Transportation objRoute = new cls_Master_Transportation();
    YearSettingsEventData objYearsetting = new YearSettingsEventData();
    Cls_CheckUser objCheckUser = new Cls_CheckUser();
    DataSet ds_Checkuser = new DataSet();

    /// <summary>
    /// Leave-type grid built by LoadLeaveType. It is a new Table on every request, so it holds rows
    /// only after LoadLeaveType has run in that request's Page_Load. Row 0 is the header; each
    /// later row holds one leave type's label and two textboxes. InsertLeaveTypeDetails,
    /// GetMaxDays, GetMaxDaysWithoutLeavePolicy and ValidLeaveTypes read those textboxes back.
    /// </summary>
    Table tbLeaveType = new Table();

    /// <summary>
    /// Holds the license check result for id 185 on the first request; 0 hides the entrance label
    /// and dropdown.
    /// </summary>
    int payrollConfig = 0;
    
    /// <summary>
    /// These ids start at 0 on every request and are filled only on postbacks, from the Session
    /// keys LeaveSanc, Reporting, country, state, city and Designation. btn_Save_Click passes them
    /// straight to Insert_EmployeeDetails, so a missing key leaves 0 in the insert. For
    /// intDesignation, a 0 blocks the save.
    /// </summary>
    int intLeaveSancAuthority = 0;
    int intReporting = 0;
    int intCountry = 0;
    int intState = 0;
    int intNativeplace = 0;
    int intDesignation = 0;
    /// <summary>
    /// Per-leave-type maximum days for the chosen policies, copied from Session["Emp_Policy"] on
    /// postback; LeavePolicyData filters it by PolicyId. It stays empty when that key is unset,
    /// which sends LeavePolicyData to the branch that uses only the typed balances.
    /// </summary>
    DataTable dt_EmpPolicy = new DataTable();

    string strGender = String.Empty;
    string strScript = String.Empty;

    string gstrDateFormat = "";

    /// <summary>
    /// Reset to true on every Page_Load and cleared by each failing validation in btn_Save_Click;
    /// the insert path runs only while it is still true.
    /// </summary>
    bool blnNoError = true; //ID025

    /// <summary>
    /// Resource set whose base name comes from Session["Session_ActiveLanguage"]. Page_Load loads
    /// it before anything reads captions, because LoadStrings, LoadLeaveType and every alert depend
    /// on it.
    /// </summary>
    ResourceManager rm;
    System.Globalization.CultureInfo ci;
    /// <summary>
    /// Id of the active year-settings row, read in Page_Load before LoadLeaveType runs. It stays 0
    /// when no active year exists, and that 0 is then passed to the leave-type query and the
    /// inserts.
    /// </summary>
    int intYearSettingsId;
    /// <summary>
    /// Organization level taken from Session["parentLevelId"]. btn_Save_Click re-reads it before
    /// use, and LeavePolicyData passes it to InsertYearclosure, so the save handler must set it
    /// before LeavePolicyData runs.
    /// </summary>
    int intLevelID;
    /// <summary>
    /// Session["EmpAutoID"] as an int, 0 when the key is null. It is the trailing argument of
    /// Insert_EmployeeDetails and of the spouse, children and policy inserts. It is not the id of
    /// the employee being created; that is intEmployeeMaxID in btn_Save_Click.
    /// </summary>
    int EmployeeID;
    byte[] inputBytes;
    byte[] hashBytes;
    /// <summary>
    /// Uploaded photo bytes, set only when the file has an allowed extension; null goes to the
    /// insert when no photo is chosen.
    /// </summary>
    byte[] image;
    #endregion

    #region "Methods"

    /// <summary>
    /// This event is used to fill the responsibility details 
    /// </summary>
    /// <param name="levelID">passes the levelID as integer</param>
    private void fillDesignationddl(int levelID)
    {
        // Binds ddl_Designation to the designations for levelID. When the query returns no rows,
        // the existing items stay as they were. The title attribute gives each item a hover
        // tooltip equal to its text; ListItem attributes are not kept in view state, so the
        // tooltips exist only on responses where this method ran.
        DataSet ds = new DataSet();
        ds = objEmployee.select_Designationdetails(levelID);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = ds;
                ddl_Designation.DataTextField = "TitleName";
                ddl_Designation.DataValueField = "TitleId";
                ddl_Designation.DataBind();


            }
            ds.Dispose();
        }

        foreach (ListItem lstItem in ddl_Designation.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }
    private void fillDesignation()
    {
        // Same binding as fillDesignationddl but from select_CommonDesignation, which takes no
        // level; Page_Load uses this one on the first request, before any level is chosen.
        DataSet ds = new DataSet();
        ds = objEmployee.select_CommonDesignation();

        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = ds;
                ddl_Designation.DataTextField = "TitleName";
                ddl_Designation.DataValueField = "TitleId";
                ddl_Designation.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddl_Designation.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }
    /// <summary>
    /// This event is used to fill the reporting details
    /// </summary>
    /// <param name="designationID">passes the designationID as integer</param>
    private void fillReportingddl(int designationID)
    {
        // Fills both ddl_ReportingTo and ddl_LeaveSancAuthority from one query, so the same people
        // appear in both lists. Page_Load calls it on every postback while Session["Designation"]
        // is set, then reapplies the saved selections to the rebuilt lists.
        DataSet ds = new DataSet();
        ds = objEmployee.SelectReportingPerson(designationID);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                // Items from index 1 up are removed, counting down so each removal does not shift
                // the indexes still to visit. Index 0, whose text LoadStrings sets to the Select
                // caption, is kept. The clearing happens only when the query returned rows, so an
                // empty result leaves the previous people in both lists.
                if (ddl_ReportingTo.Items.Count > 1)
                {
                    for (int i = ddl_ReportingTo.Items.Count - 1; i > 0; i--)
                        ddl_ReportingTo.Items.Remove(ddl_ReportingTo.Items[i]);
                }
                if (ddl_LeaveSancAuthority.Items.Count > 1)
                {
                    for (int i = ddl_LeaveSancAuthority.Items.Count - 1; i > 0; i--)
                        ddl_LeaveSancAuthority.Items.Remove(ddl_LeaveSancAuthority.Items[i]);
                }

                ddl_ReportingTo.DataSource = ds;
                ddl_ReportingTo.DataTextField = "Employee_FirstName";
                ddl_ReportingTo.DataValueField = "Employee_Id";
                ddl_ReportingTo.DataBind();

                ddl_LeaveSancAuthority.DataSource = ds;
                ddl_LeaveSancAuthority.DataTextField = "Employee_FirstName";
                ddl_LeaveSancAuthority.DataValueField = "Employee_Id";
                ddl_LeaveSancAuthority.DataBind();
            }
            ds.Dispose();
            // Here the tooltips are set only when the DataSet is not null; the other fill methods
            // set them in every case.
            foreach (ListItem lstItem in ddl_LeaveSancAuthority.Items)
            {
                lstItem.Attributes.Add("title", lstItem.Text);
            }
            foreach (ListItem lstItem in ddl_ReportingTo.Items)
            {
                lstItem.Attributes.Add("title", lstItem.Text);
            }
        }
    }
    /// <summary>
    /// This method is used to load the localized captions
    /// </summary>
    private void LoadStrings(System.Globalization.CultureInfo ci)
    {
        //Entrance
        lbl_EntranceName.Text = rm.GetString("lbl_Entrance", ci);
        //HostelWorker
        lbl_HostelWorker.Text = rm.GetString("lbl_EmployeeMaster_HostelWorker", ci);

        // Each caption is looked up by resource key in rm using ci. A key missing from the
        // resource set yields null, which leaves the control's text empty. Several controls share
        // a key; for example, the same effective-date key labels four date fields.
        lbl_AnniversaryDate.Text = rm.GetString("EmployeeMaster_AnniversaryDate", ci);
        lbl_BasicSalary.Text = rm.GetString("EmployeeMaster_BasicSalary", ci);
        lbl_BloodGroup.Text = rm.GetString("EmployeeMaster_BloodGroup", ci);
        lbl_CardNo.Text = rm.GetString("TerminalDataType_Card_No", ci);

        lbl_City.Text = rm.GetString("Masters_Generic_City", ci);
        lbl_ConfirmPassword.Text = rm.GetString("EmployeeMaster_ConfirmPassword", ci);
        lbl_ContactAddress.Text = rm.GetString("EmployeeMaster_ContactAddress", ci);
        lbl_Country.Text = rm.GetString("Masters_Generic_Country", ci);
        lbl_DateofBirth.Text = rm.GetString("EmployeeMaster_DateOfBirth", ci);
        lbl_DateofBirthAsPerRec.Text = rm.GetString("EmployeeMaster_DateOfBirthAsPerRecord", ci);
        lbl_DateofJoining.Text = rm.GetString("EmployeeMaster_DateOfJoining", ci);
        lbl_Designation.Text = rm.GetString("EmployeeMaster_Designation", ci);
        lblDesigEffectiveDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lblBasicSalEffectiveDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lbl_District.Text = rm.GetString("EmployeeMaster_District", ci);
        lbl_EmailID.Text = rm.GetString("EmployeeMaster_EmailId", ci);
        lbl_EmployeeFirstName.Text = rm.GetString("email_EmployeeName", ci)+ "<br>(in AD domain)";
        lbl_EmployeeID.Text = rm.GetString("email_EmployeeId", ci);
        lbl_EmployeeStatus.Text = rm.GetString("EmployeeMaster_EmployeeStatus", ci);
        lbl_FathersName.Text = rm.GetString("EmployeeMaster_FathersName", ci);
        lbl_Gender.Text = rm.GetString("EmployeeMaster_Gender", ci);
        lbl_LastName.Text = rm.GetString("EmployeeMaster_LastName", ci);
        lbl_LeaveSanctioninguthority.Text = rm.GetString("EmployeeMaster_LeaveSanctioningAuthority", ci);
        lbl_Maritalstatus.Text = rm.GetString("EmployeeMaster_MaritalStatus", ci);
        lbl_MiddleName.Text = rm.GetString("EmployeeMaster_MiddleName", ci);
        lbl_MobileNumber.Text = rm.GetString("EmployeeMaster_MobileNumber", ci);
        lbl_MothersName.Text = rm.GetString("EmployeeMaster_MothersName", ci);
        lbl_Nationality.Text = rm.GetString("EmployeeMaster_Nationality", ci);
        lbl_NoofChildren.Text = rm.GetString("EmployeeMaster_NoOfChildren", ci);
        lbl_NoofSpouse.Text = rm.GetString("EmployeeMaster_NoOfSpouse", ci);
        lbl_PassportexpiryDate.Text = rm.GetString("EmployeeMaster_PassportExpiryDate", ci);
        lbl_PassportNo.Text = rm.GetString("EmployeeMaster_PassportNo", ci);
        lbl_Password.Text = rm.GetString("Caption_Password", ci);
        lbl_PermanentAddress.Text = rm.GetString("EmployeeMaster_PermanentAddress", ci);
        lbl_PersonalMailID.Text = rm.GetString("EmployeeMaster_PersionalMailId", ci);
        lbl_PhoneNumber.Text = rm.GetString("EmployeeMaster_PhoneNumber", ci);
        lbl_Photo.Text = rm.GetString("EmployeeMaster_Photo", ci);
        lbl_PolicyName1.Text = rm.GetString("EmployeeMaster_PolicyName1", ci);
        lbl_PreviousExperience.Text = rm.GetString("EmployeeMaster_PreviousExperience", ci);
        lbl_QualifactionattheTimeofJoining.Text = rm.GetString("EmployeeMaster_QualifactionAtTheTimeOfJoining", ci);
        lbl_QualificationduringEmployment.Text = rm.GetString("EmployeeMaster_QualificationDuringEmployment", ci);
        lbl_Religion.Text = rm.GetString("EmployeeMaster_Religion", ci);
        lbl_ReportingTo.Text = rm.GetString("EmployeeMaster_ReportingTo", ci);
        lbl_State.Text = rm.GetString("Masters_Generic_State", ci);
        lbl_Transportation.Text = rm.GetString("EmployeeMaster_Transportation", ci);
        lbl_UserGroup.Text = rm.GetString("EmployeeMaster_UserGroup", ci);
        lbl_UserName.Text = rm.GetString("EmployeeMaster_UserName", ci);
        lbl_VehicleNumber.Text = rm.GetString("EmployeeMaster_VehicleNumber", ci);
        lbl_VehicleType.Text = rm.GetString("EmployeeMaster_VehicleType", ci);
        lbl_VisaExpiryDate.Text = rm.GetString("EmployeeMaster_VisaExpiryDate", ci);
        lbl_VisaNo.Text = rm.GetString("EmployeeMaster_VisaNo", ci);
        lbl_IndicatesMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        CompareValidator1.ErrorMessage = rm.GetString("Validator_EmployeeMaster_Official_ConfirmPassword", ci);

        lbl_HeaderEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lbl_EmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster1.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster2.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lbl_IndicateMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);

        rbtn_Active.Text = rm.GetString("rbtn_EmployeeMaster_Active", ci);
        rbtn_Female.Text = rm.GetString("rbtn_EmployeeMaster_Female", ci);
        rbtn_Inactive.Text = rm.GetString("rbtn_EmployeeMaster_InActive", ci);
        rbtn_Male.Text = rm.GetString("rbtn_EmployeeMaster_Male", ci);
        rbtn_Married.Text = rm.GetString("rbtn_EmployeeMaster_Married", ci);
        rbtn_Single.Text = rm.GetString("rbtn_EmployeeMaster_Single", ci);
        chk_CompOffEligible.Text = rm.GetString("chk_EmployeeMaster_CompensationOffEligible", ci);
        chk_EligibleESI.Text = rm.GetString("chk_EmployeeMaster_EligibleForESI", ci);
        chk_EligiblePF.Text = rm.GetString("chk_EmployeeMaster_EligibleForPF", ci);
        chk_OTEligible.Text = rm.GetString("EmployeeMaster_OTEligible", ci);
        chk_OutdoorEmployee.Text = rm.GetString("EmployeeMaster_OutDoorEmployee", ci);//"Out Door Employee"
        chk_ReportsExcl.Text = rm.GetString("chk_EmployeeMaster_ExcludeFromReports", ci);
        rbtn_HostelYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtn_HostelNo.Text = rm.GetString("ShiftSetting_No", ci);
        lbl_HostelWorker.Text = rm.GetString("lbl_EmployeeMaster_HostelWorker", ci);

        lblIsFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleTimingsYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnFlexibleTimingsNo.Text = rm.GetString("ShiftSetting_No", ci);

        // The two non-breaking spaces put a gap before the caption text on each navigation button.
        btn_Next.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Cancel1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

        btn_Next2.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Back1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Cancel2.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

        btn_Next3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Back3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

        ButSave.Text = rm.GetString("btn_Save", ci);
        btn_Back4.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Cancel3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

        btn_AddPolicy.ToolTip = rm.GetString("btn_Add", ci);
        btn_AddPolicy.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_View.ToolTip = rm.GetString("btn_Calculate", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Calculate", ci);

        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
        lblEmpTypEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lblEmpCatEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);

        lblEffectiveDateLeve.Text = rm.GetString("Caption_EffectiveDateForLevel", ci);

        btn_Personal_main.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur.Text = rm.GetString("Employee_Others", ci);

        btn_Personal_blur.Text = rm.GetString("Employee_personal", ci);
        btn_Official_main.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur1.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur1.Text = rm.GetString("Employee_Others", ci);


        btn_Personal_blur1.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur1.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_main.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_blur2.Text = rm.GetString("Employee_Others", ci);

        btn_Personal_blur2.Text = rm.GetString("Employee_personal", ci);
        btn_Official_blur2.Text = rm.GetString("Employee_official", ci);
        btn_LeavePolicy_blur2.Text = rm.GetString("Employee_LeavePolicy", ci);
        btn_Others_main.Text = rm.GetString("Employee_Others", ci);



        // These index writes assume the dropdowns already hold items at these positions when
        // LoadStrings runs. On the first request that is before any fill method, so
        // ddl_VehicleType needs at least three items and the others at least one.
        ddl_VehicleType.Items[0].Text = rm.GetString("Select", ci);
        ddl_VehicleType.Items[1].Text = rm.GetString("VehicleType_TwoWheeler", ci);
        ddl_VehicleType.Items[2].Text = rm.GetString("VehicleType_FourWheeler", ci);
        ddl_Country.Items[0].Text = rm.GetString("Select", ci);
        ddl_State.Items[0].Text = rm.GetString("Select", ci);
        ddl_City.Items[0].Text = rm.GetString("Select", ci);
        ddl_LeavePolicy.Items[0].Text = rm.GetString("Select", ci);
        ddl_Designation.Items[0].Text = rm.GetString("Select", ci);
        ddl_ReportingTo.Items[0].Text = rm.GetString("Select", ci);
        ddl_LeaveSancAuthority.Items[0].Text = rm.GetString("Select", ci);
        ddl_BusRouteNo.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpCatagory.Items[0].Text = rm.GetString("Select", ci);
        ddlEmpType.Items[0].Text = rm.GetString("Select", ci);



        chk_CompOffAndOT.Text = rm.GetString("lblOTCompOffApproval", ci);

        lblCustomField1.Text = rm.GetString("Employee_CustomField1", ci);
        lblCustomField2.Text = rm.GetString("Employee_CustomField2", ci);
        lblCustomField3.Text = rm.GetString("Employee_CustomField3", ci);
        lblCustomField4.Text = rm.GetString("Employee_CustomField4", ci);
        lblCustomField5.Text = rm.GetString("Employee_CustomField5", ci);

        //Tab
        lbl_Personal.Text = rm.GetString("Employee_personal", ci);
        lbl_Others.Text = rm.GetString("Employee_Others", ci);
        lbl_Official.Text = rm.GetString("Employee_official", ci);
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);

        lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);

        lblIsActiveDate.Text = rm.GetString("lbl_InActiveDate", ci);
    }

    /// <summary>
    /// This event is used to check the user rights
    /// </summary>
    private void UserRights()
    {
        // Asks checkRights whether the group in Session["userGroup_Id"] holds "addPrv" for id 18,
        // the same id Page_Load passes to objcommon.menu. A missing group id converts to 0. An
        // empty first table sends the user to the landing page; Response.Redirect ends the request
        // there, so the rest of Page_Load does not run.
        ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "addPrv");
        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }

    /// <summary>
    /// This event is used to display the message
    /// </summary>
    /// <param name="messageContent">passes the Message Content as string</param>
    private void Message(string messageContent)
    {
        // Wraps the text in an alert inside its own script tags, which is why
        // RegisterStartupScript gets false for adding tags. Every alert in this class registers
        // with this page type and the key "Alert". A second registration with the same type and
        // key in one request is ignored, so only the first alert of a request reaches the browser.
        string popupScript = "<script language='javascript' type='text/javascript'>"
        + "alert('" + (messageContent) + "');"
        + " </script>";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", popupScript, false);
    }


    /// <summary>
    /// This method is to load leave type details .. 
    /// </summary>

    public void LoadLeaveType()
    {
        try
        {
            // Builds the leave-type grid into tbLeaveType and adds it to phLeaveTypes. It runs
            // from Page_Load on every request, postbacks included, so the dynamic textboxes exist
            // with the same IDs when posted values are applied and the click handlers can read
            // them. rm, ci and intYearSettingsId must be set first. Any exception is shown through
            // Message instead of stopping the page.
            string strLeaveType = rm.GetString("lbl_leavetype", ci);
            string strPreviousYearBalance = rm.GetString("Master_Employee_PreviousYearBalance", ci);
            string strNoOffLeaveTaken = rm.GetString("Master_Employee_NoOffLeaveTaken", ci);
            string strNoOffLeaveTaken_ToolTip = rm.GetString("Master_Employee_NoOffLeaveTaken_ToolTip", ci);

            DataSet dsLeaveType = objEmployee.LoadLeaveType(intYearSettingsId);

            if (dsLeaveType != null)
            {
                if (dsLeaveType.Tables[0].Rows.Count > 0)
                {
                    // The whole grid is skipped unless the first row carries a non-empty
                    // Emp_LeaveType_Id greater than 0. A first row with 0 or an empty id hides
                    // every leave type, even if later rows are valid.
                    if (Convert.ToString(dsLeaveType.Tables[0].Rows[0]["Emp_LeaveType_Id"]) != string.Empty)
                    {
                        if (Convert.ToInt32(dsLeaveType.Tables[0].Rows[0]["Emp_LeaveType_Id"]) > 0)
                        {
                            // The rows are kept in ViewState so the save-time readers can walk the
                            // same leave types in the same order without another query; this is
                            // the only place the key is written.
                            this.ViewState["LeaveTypes"] = dsLeaveType.Tables[0];

                            tbLeaveType.CssClass = "table das-table1 TableWidth";

                            //Header
                            TableHeaderRow trLeaveType = new TableHeaderRow();
                            trLeaveType.Attributes.Add("class", "row");

                            TableHeaderCell thLeaveType = new TableHeaderCell();
                            thLeaveType.Attributes.Add("class", "col-md-4 empheader");
                            thLeaveType.Wrap = true;
                            thLeaveType.Text = strLeaveType;

                            trLeaveType.Cells.Add(thLeaveType);


                            TableHeaderCell thPreviousYearBalance = new TableHeaderCell();
                            thPreviousYearBalance.Wrap = true;
                            thPreviousYearBalance.Attributes.Add("class", "col-md-4 empheader");
                            thPreviousYearBalance.Text = strPreviousYearBalance;

                            trLeaveType.Cells.Add(thPreviousYearBalance);

                            TableHeaderCell thNoOffLeaveTaken = new TableHeaderCell();
                            thNoOffLeaveTaken.Attributes.Add("class", "col-md-4 empheader");
                            thNoOffLeaveTaken.HorizontalAlign = HorizontalAlign.Center;
                            thNoOffLeaveTaken.Wrap = true;
                            thNoOffLeaveTaken.Text = strNoOffLeaveTaken;

                            trLeaveType.Cells.Add(thNoOffLeaveTaken);
                            // The header row is added only when Session["Demo"] is set and not
                            // "Express". Page_Load calls this method only under a stricter
                            // condition, so on that path the header is always row 0 and data rows
                            // start at index 1.
                            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                            {
                                tbLeaveType.Rows.Add(trLeaveType);
                            }
                            phLeaveTypes.Controls.Add(tbLeaveType);


                            int ind = 1;
                            foreach (DataRow dr_LeaveType in dsLeaveType.Tables[0].Rows)
                            {

                                TableRow tr_LeaveType = new TableRow();
                                tr_LeaveType.Attributes.Add("class", "row form-group");
                                TableCell tr_cel1 = new TableCell();
                                tr_cel1.Attributes.Add("class", "col-md-4");
                                Label lblLeaveType = new Label();
                                // The label's ID is the bare leave-type id, and each textbox ID is
                                // its prefix plus the same id. For example, leave type 7 gives
                                // txtPreviousYearBalance7 and txtNoOffLeaveAvailed7. The other
                                // leave-type methods rebuild these strings to find the textboxes,
                                // so the prefixes must stay in step.
                                lblLeaveType.ID = Convert.ToString(dr_LeaveType["Emp_LeaveType_Id"]);
                                lblLeaveType.Text = Convert.ToString(dr_LeaveType["LeaveType"]);
                                tr_cel1.Controls.Add(lblLeaveType);

                                tr_LeaveType.Cells.Add(tr_cel1);

                                TableCell tr_cel2 = new TableCell();
                                tr_cel2.Attributes.Add("class", "col-md-4");
                                TextBox txtPreviousYearBalance = new TextBox();
                                txtPreviousYearBalance.ID = "txtPreviousYearBalance" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]);
                                // Client handlers filter keystrokes and react to changes, and
                                // paste, copy and drop are cancelled, so values arrive only by
                                // typing. MaxLength 4 caps an entry at four characters, such as
                                // 12.5.
                                txtPreviousYearBalance.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                                txtPreviousYearBalance.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                                txtPreviousYearBalance.Attributes.Add("onpaste", "return false;");
                                txtPreviousYearBalance.Attributes.Add("oncopy", "return false;");
                                txtPreviousYearBalance.Attributes.Add("ondrop", "return false;");
                                txtPreviousYearBalance.Attributes.Add("class", "form-control");
                                txtPreviousYearBalance.MaxLength = 4;
                                txtPreviousYearBalance.Wrap = true;
                                tr_cel2.Controls.Add(txtPreviousYearBalance);

                                tr_LeaveType.Cells.Add(tr_cel2);

                                TableCell tr_cel3 = new TableCell();
                                tr_cel3.Attributes.Add("class", "col-md-4");
                                TextBox txtNoOffLeaveAvailed = new TextBox();
                                txtNoOffLeaveAvailed.ID = "txtNoOffLeaveAvailed" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]);
                                txtNoOffLeaveAvailed.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                                txtNoOffLeaveAvailed.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                                txtNoOffLeaveAvailed.Attributes.Add("onpaste", "return false;");
                                txtNoOffLeaveAvailed.Attributes.Add("oncopy", "return false;");
                                txtNoOffLeaveAvailed.Attributes.Add("ondrop", "return false;");
                                txtNoOffLeaveAvailed.Attributes.Add("class", "form-control");
                                txtNoOffLeaveAvailed.Wrap = true;
                                txtNoOffLeaveAvailed.MaxLength = 4;
                                txtNoOffLeaveAvailed.ToolTip = strNoOffLeaveTaken_ToolTip;
                                tr_cel3.Controls.Add(txtNoOffLeaveAvailed);
                                tr_LeaveType.Cells.Add(tr_cel3);

                                tbLeaveType.Rows.Add(tr_LeaveType);
                                ind++;
                            }

                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }

        finally
        { }
    }


    /// <summary>
    /// This method is to Insert leave type details .. 
    /// </summary> 
    public void InsertLeaveTypeDetails(int EmployeeId)
    {
        // Writes one opening-balance row per leave type for the new employee. It walks
        // ViewState["LeaveTypes"] in order, starting i at 1 to step past the header row, so the
        // n-th leave type pairs with grid row n. An empty textbox is saved as 0. Text that is not
        // a decimal throws; the catch shows the message through Message, rows already inserted
        // stay, and the remaining types are skipped.
        try
        {

            if (this.ViewState["LeaveTypes"] != null)
            {
                DataTable dtLeaveType = new DataTable();
                dtLeaveType = (DataTable)this.ViewState["LeaveTypes"];

                TextBox txtPreviousYearBalance = new TextBox();
                TextBox txtNoOffLeaveAvailed = new TextBox();
                if (dtLeaveType.Rows.Count > 0)
                {
                    int intCount = dtLeaveType.Rows.Count;
                    int i = 1;
                    foreach (DataRow dr_LeaveType in dtLeaveType.Rows)
                    {
                        txtPreviousYearBalance = (TextBox)tbLeaveType.Rows[i].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        txtNoOffLeaveAvailed = (TextBox)tbLeaveType.Rows[i].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        if (txtPreviousYearBalance.Text == string.Empty)
                        {
                            txtPreviousYearBalance.Text = "0";
                        }
                        if (txtNoOffLeaveAvailed.Text == string.Empty)
                        {
                            txtNoOffLeaveAvailed.Text = "0";
                        }
                        objEmployee.InsertLeavetypeDetails(EmployeeId, Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]), Convert.ToDecimal(txtPreviousYearBalance.Text), Convert.ToDecimal(txtNoOffLeaveAvailed.Text), intYearSettingsId);
                        i++;
                    }
                }
            }

        }
        catch (Exception ex)
        {
            Message(ex.Message);
        }

        finally
        { }
    }
    private void MessageWithRedirect(string messageContent, string ToPage)
    {
        // Works like Message, but sends the browser to ToPage once the alert is closed; it shares
        // the "Alert" key with every other alert here.
        string popupScript = "<script language='javascript' type='text/javascript'>"
       + "alert('" + (messageContent) + "');"
       + "location.href='" + (ToPage) + "';"
       + " </script>";
        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", popupScript, false);
    }

    /// <summary>
    /// This event is used to fill the Lookup details
    /// </summary>
    private void fillLookupddl()
    {
        // Binds only ddl_Country. State and city lists are not filled here, and on postbacks the
        // chosen values come from Session instead.
        DataSet ds = new DataSet();
        ds = objEmployee.SelectCountries();
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_Country.DataSource = ds;
                ddl_Country.DataTextField = "Title";
                ddl_Country.DataValueField = "ID";
                ddl_Country.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddl_Country.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }

    private void fillCategoryddl()
    {
        // After binding, a placeholder with value "0" and the fixed, unlocalized text "Select" is
        // inserted at index 0. btn_Save_Click treats SelectedIndex 0 as no category chosen.
        DataSet ds = new DataSet();
        string strNo = "";
        ds = objEmployee.SelectCategoryDetailsEmployee(strNo);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds.Dispose();
        }
        System.Web.UI.WebControls.ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "Select";
        ddlEmpCatagory.Items.Insert(0, li);
        foreach (ListItem lstItem in ddlEmpCatagory.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }
    private void fillTypeddl()
    {
        // Same pattern as fillCategoryddl for ddlEmpType, with the same "0" placeholder at index 0
        // that btn_Save_Click rejects.
        DataSet ds = new DataSet();
        string strNo = "";
        ds = objEmployee.SelectTypeDetailsEmployee(strNo);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds.Dispose();
        }
        System.Web.UI.WebControls.ListItem li = new ListItem();
        li.Value = "0";
        li.Text = "Select";
        ddlEmpType.Items.Insert(0, li);
        foreach (ListItem lstItem in ddlEmpType.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }

    /// <summary>
    /// This event is used to fill the UserGroup details
    /// </summary>
    private void GetUserGroupDetails()
    {
        // Binds ddl_UserGroup. btn_Save_Click reads every selected item from index 1 up, so the
        // list may carry several selections and its first item is never sent as a group.
        DataSet ds = new DataSet();
        ds = objEmployee.select_Usergroupdetails();
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_UserGroup.DataSource = ds;
                ddl_UserGroup.DataTextField = "groupName";
                ddl_UserGroup.DataValueField = "groupId";
                ddl_UserGroup.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddl_UserGroup.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }
    /// <summary>
    /// This event is used to fill the Route details
    /// </summary>
    private void GetRouteDetails()
    {
        // Binds bus routes from the transportation class. btn_Save_Click sends a route id only
        // when the selection is not "-Select-". ListControl.Text returns the selected value, so
        // that check works only if the placeholder's value, not just its caption, is "-Select-".
        DataSet ds = new DataSet();
        string strRouteno = string.Empty;
        ds = objRoute.SelectTransportationRouteDetails(strRouteno);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_BusRouteNo.DataSource = ds;
                ddl_BusRouteNo.DataTextField = "Route_Name";
                ddl_BusRouteNo.DataValueField = "Id";
                ddl_BusRouteNo.DataBind();


            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddl_BusRouteNo.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }

    /// <summary>
    /// This event is used to fill the Leavepolicy details
    /// </summary>
    private void fillLeavePolicyddl()
    {
        // Lists every leave policy. btn_Save_Click compares the selected value with "-Select-", so
        // the placeholder must carry that value for the policy filter check to be skipped when
        // nothing is chosen.
        DataSet ds = new DataSet();
        ds = objLeave.SelectAllLeavePolicy(string.Empty);
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddl_LeavePolicy.DataSource = ds;
                ddl_LeavePolicy.DataTextField = "PolicyName";
                ddl_LeavePolicy.DataValueField = "Policy_Id";
                ddl_LeavePolicy.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddl_LeavePolicy.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }

    private void fillEntrance()
    {
        // Each item's value is the terminal reader id, and that is what
        // Insert_EmployeeEntranceDetails receives. A "-Select-" item with value "0" is inserted
        // first whether or not rows came back; "0" tells btn_Save_Click to skip the entrance
        // insert.
        DataSet ds = new DataSet();
        ds = objEmployee.LoadInEntrance();
        if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)

        {
            ddl_EntranceName.DataSource = ds;
            ddl_EntranceName.DataTextField = "Entrance_Name";
            ddl_EntranceName.DataValueField = "Terminal_ReaderID";
            ddl_EntranceName.DataBind();
        }


        ddl_EntranceName.Items.Insert(0, new ListItem("-Select-", "0"));
        ds.Dispose();
    }

    public decimal GetMaxDays(int LeaveTypeId)
    {
        // Returns the previous-year balance minus leave taken for one leave type, plus the MaxDays
        // of every Session["Emp_Policy"] row for that type. For example, balance 5, taken 2 and
        // one policy row of 12 give 15. It returns -1 when the id is not positive, ViewState has
        // no leave types, the grid has no rows, or the type is not in the list. LeavePolicyData
        // then falls back to the policy's own MaxDays, and it does the same for any computed
        // result of -1 or less, such as balance 0 and taken 3 with no policy rows.
        decimal decMaxDays = -1; decimal decNewVal = -1;
        if (LeaveTypeId > 0)
        {
            if (this.ViewState["LeaveTypes"] != null)
            {
                if (tbLeaveType.Rows.Count > 0)
                {
                    DataTable dtLeaveType = new DataTable();
                    dtLeaveType = (DataTable)this.ViewState["LeaveTypes"];

                    TextBox txtPreviousYearBalance = new TextBox();
                    TextBox txtNoOffLeaveAvailed = new TextBox();
                    if (dtLeaveType.Rows.Count > 0)
                    {
                        int intCount = dtLeaveType.Rows.Count;
                        decimal Bal = 0; decimal val = 0;
                        int i = 1;
                        DataRow[] dr_LeaveTypeAll = dtLeaveType.Select("Emp_LeaveType_Id='" + LeaveTypeId + "'");
                        foreach (DataRow dr_LeaveType in dr_LeaveTypeAll)
                        {
                            Bal = 0; val = 0;
                            txtPreviousYearBalance = (TextBox)tbLeaveType.Rows[i].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                            txtNoOffLeaveAvailed = (TextBox)tbLeaveType.Rows[i].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));

                            if (txtPreviousYearBalance.Text.Trim() != string.Empty)
                            {
                                Bal = Convert.ToDecimal(txtPreviousYearBalance.Text.Trim());
                                // A non-empty balance also sets Session["PreviousYearCount"] to
                                // "1", the same flag ValidLeaveTypes sets and btn_Save_Click
                                // reads.
                                Session["PreviousYearCount"] = "1";
                            }
                            if (txtNoOffLeaveAvailed.Text.Trim() != string.Empty)
                                val = Convert.ToDecimal(txtNoOffLeaveAvailed.Text.Trim());

                            // The value starts as balance minus taken, so a type with no policy
                            // rows returns just that difference.
                            decNewVal = Convert.ToDecimal(Bal - val);
                            if (Session["Emp_Policy"] != null)
                            {
                                DataTable dtLeaveTypeNew = (DataTable)Session["Emp_Policy"];
                                DataRow[] dr_LeaveTypeAllNew = dtLeaveTypeNew.Select("LeaveTypeId=" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                                foreach (DataRow dr_LeaveTypeNew in dr_LeaveTypeAllNew)
                                {

                                    // Empty MaxDays values are skipped rather than converted, so a
                                    // policy row without a figure adds nothing.
                                    if (Convert.ToString(dr_LeaveTypeNew["MaxDays"]) != string.Empty)
                                    {
                                        decNewVal += Convert.ToDecimal(dr_LeaveTypeNew["MaxDays"]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        decMaxDays = decNewVal;
        return decMaxDays;
    }

    public DataTable GetMaxDaysWithoutLeavePolicy()
    {

        // Builds a two-column table with one row per leave type in ViewState order, holding
        // balance minus taken. For example, balance 4 and taken 1.5 give 2.5, and two empty boxes
        // give 0. The columns are created without a type, so they hold strings and callers convert
        // MaxVal back with Convert.ToDecimal. The table comes back empty when ViewState has no
        // leave types or the grid was not built this request.
        decimal decMaxDays = 0;
        DataTable dtRtr = new DataTable();
        dtRtr.Columns.Add("LeaveTypeId");
        dtRtr.Columns.Add("MaxVal");
        if (this.ViewState["LeaveTypes"] != null)
        {
            if (tbLeaveType.Rows.Count > 0)
            {
                DataTable dtLeaveType = new DataTable();
                dtLeaveType = (DataTable)this.ViewState["LeaveTypes"];

                TextBox txtPreviousYearBalance = new TextBox();
                TextBox txtNoOffLeaveAvailed = new TextBox();
                if (dtLeaveType.Rows.Count > 0)
                {
                    int intCount = dtLeaveType.Rows.Count;
                    decimal Bal = 0; decimal val = 0;
                    int i = 1;
                    foreach (DataRow dr_LeaveType in dtLeaveType.Rows)
                    {
                        Bal = 0; val = 0;
                        txtPreviousYearBalance = (TextBox)tbLeaveType.Rows[i].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        txtNoOffLeaveAvailed = (TextBox)tbLeaveType.Rows[i].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        if (txtPreviousYearBalance.Text.Trim() != string.Empty)
                            Bal = Convert.ToDecimal(txtPreviousYearBalance.Text.Trim());

                        if (txtNoOffLeaveAvailed.Text.Trim() != string.Empty)
                            val = Convert.ToDecimal(txtNoOffLeaveAvailed.Text.Trim());

                        decMaxDays = Convert.ToDecimal(Bal - val);
                        DataRow dr = dtRtr.NewRow();
                        dr["LeaveTypeId"] = Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]);
                        dr["MaxVal"] = decMaxDays;
                        dtRtr.Rows.Add(dr);
                    }
                }
            }
        }
        return dtRtr;
    }

    public bool ValidLeaveTypes()
    {
        // Returns false at the first leave type whose leave taken exceeds what is available.
        // Available means the previous-year balance, counted only when above 0, plus the MaxDays
        // of matching Session["Emp_Policy"] rows; those rows count only when hdf_Policy holds a
        // policy list. For example, balance 2 with a policy of 10 allows up to 12, so 13 fails;
        // with no policy list, any amount above the balance fails. The flag is reset to "0" first,
        // so a value left by an earlier request cannot trigger the joining-date check.
        Session["PreviousYearCount"] = "0";
        bool isvalid = true;
        if (this.ViewState["LeaveTypes"] != null)
        {
            if (tbLeaveType.Rows.Count > 0)
            {
                DataTable dtLeaveType = new DataTable();
                dtLeaveType = (DataTable)this.ViewState["LeaveTypes"];

                TextBox txtPreviousYearBalance = new TextBox();
                TextBox txtNoOffLeaveAvailed = new TextBox();
                if (dtLeaveType.Rows.Count > 0)
                {
                    int intCount = dtLeaveType.Rows.Count;
                    decimal Bal = 0; decimal val = 0;
                    int i = 1;
                    foreach (DataRow dr_LeaveType in dtLeaveType.Rows)
                    {
                        Bal = 0; val = 0;
                        txtPreviousYearBalance = (TextBox)tbLeaveType.Rows[i].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        txtNoOffLeaveAvailed = (TextBox)tbLeaveType.Rows[i].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                        if (txtPreviousYearBalance.Text.Trim() != string.Empty)
                        {
                            // A zero or negative balance leaves Bal at 0 and does not set the
                            // flag.
                            if (Convert.ToDecimal(txtPreviousYearBalance.Text) > 0)
                            {
                                Bal = Convert.ToDecimal(txtPreviousYearBalance.Text.Trim());
                                Session["PreviousYearCount"] = "1";
                            }
                        }
                        if (txtNoOffLeaveAvailed.Text.Trim() != string.Empty)
                            val = Convert.ToDecimal(txtNoOffLeaveAvailed.Text.Trim());

                        decimal decMaxDays = Convert.ToDecimal(Bal);
                        string strPolicy = hdf_Policy.Value;
                        if ((Session["Emp_Policy"] != null) && (strPolicy != "") && (strPolicy != "undefined"))
                        {

                            DataTable dtLeaveTypeNew = (DataTable)Session["Emp_Policy"];
                            DataRow[] dr_LeaveTypeAllNew = dtLeaveTypeNew.Select("LeaveTypeId=" + Convert.ToInt32(dr_LeaveType["Emp_LeaveType_Id"]));
                            foreach (DataRow dr_LeaveTypeNew in dr_LeaveTypeAllNew)
                            {

                                if (Convert.ToString(dr_LeaveTypeNew["MaxDays"]) != string.Empty)
                                {
                                    decMaxDays += Convert.ToDecimal(dr_LeaveTypeNew["MaxDays"]);
                                }
                            }
                        }
                        // The comparison is strict, so taking exactly the available amount passes.
                        if (val > decMaxDays)
                        {
                            return false;
                        }
                        isvalid = true;
                    }
                }
            }
        }
        return isvalid;
    }


    public string ValidateDOJPreviousYearBalance(string strDoj)
    {
        // Returns the localized alert text when the joining date falls after a point one calendar
        // year before Session["YearSettingToDate"], and an empty string otherwise. A joining date
        // on that point or earlier passes; one day later fails. An empty date, or year dates
        // missing from Session, also return an empty string. strDoj arrives already converted by
        // DateConvertion and is parsed with the current culture.
        string strReturnStr = "";
        string msg = rm.GetString("Employee_Master_Alert_DOJGreaterPrevious", ci);

        if (strDoj != "")
        {
            DateTime dtDOJ = Convert.ToDateTime(strDoj);

            if (Session["YearSettingFromDate"] != null && Session["YearSettingToDate"] != null)
            {
                DateTime dtFrom = DateTime.Parse(Convert.ToString(Session["YearSettingFromDate"]));
                DateTime dtTo = DateTime.Parse(Convert.ToString(Session["YearSettingToDate"]));


                DateTime dtPrevFrom = dtTo.AddYears(-1);

                if (dtDOJ > dtPrevFrom)
                {
                    strReturnStr = msg; // PreviousYear Balance cant be edited 
                }
                else
                { strReturnStr = ""; }
            }
        }
        return strReturnStr;
    }

    /// <summary>
    /// This event is used to check the License for NoOfEmployees
    /// </summary>
    private bool CheckNoOfEmployeeForLicense()
    {
        /* Licensing Condition */
        DemoVersion DV = new DemoVersion();
        // Reads the last file Directory.GetFiles returns for *.lic in the LicenseFile folder,
        // decrypts it, and splits its first '#' section on commas. The fifth comma field is parsed
        // as an integer and passed with "License" to DVCheckEmployeeCreation, whose answer decides
        // whether another employee may be added. With no .lic file it returns true and nothing is
        // checked. A decryption failure alerts, sends the browser to the index page and returns
        // false, and so does a refusal, without the redirect. Either false stops btn_Save_Click
        // before the insert.
        bool blnReturn = true;
        string[] fileEntries = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");

        int intCount = fileEntries.Length;
        if (intCount > 0)
        {
            string FileName = Convert.ToString(fileEntries[intCount - 1]);
            FileStream fin = new FileStream(FileName, FileMode.Open);
            StreamReader rdLic = new StreamReader(fin);
            string FileContent = rdLic.ReadToEnd();
            rdLic.Close();
            fin.Close();
            string strLic = string.Empty;
            try
            {
                strLic = Encryption.Decrypt(FileContent, "");
            }
            catch
            {
                string popupScript1 = "<script language='javascript' type='text/javascript'>"
                + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');"
                + "location.href='../Index.aspx';"
                + " </script>";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", popupScript1, false);
                return false;
            }
            string[] strArr = strLic.Split('#');
            string[] strLicArr;
            strLicArr = Convert.ToString(strArr[0]).Split(',');

            // A first section with fewer than five comma fields, or a non-numeric fifth field,
            // throws here, outside the try above.
            int intLicNo = Convert.ToInt32(strLicArr[4]);
            blnReturn = DV.DVCheckEmployeeCreation("License", intLicNo);

            if (blnReturn == true)
            {
                return true;
            }
            else
            {
                string popupScript = "<script language='javascript' type='text/javascript'>"
                + "alert('" + (rm.GetString("Alert_LicensenotallowtoAddmoreEmployee", ci) + " ") + "');"
                + " </script>";
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", popupScript, false);
                return false;
            }
        }
        else
            return true;
    }

    private void updateBioAdmin(string strSwipecardNo)
    {
        // Sends the new card number to each active terminal data type that has a FileType. "RDBMS"
        // rows use the RDBMS_CardNo column and update directly. "MDB" rows use MDB_CardNo and
        // update only if the file named by the connection string's Data Source exists. Rows with
        // any other FileType are skipped. Each row's stored connection string is decrypted before
        // use.
        DataTable dt = new DataTable();
        DataSet ds = new DataSet();
        string strConnectionStringValue = string.Empty;
        string strTableName = string.Empty;
        string strFieldName = string.Empty;
        string strRDBMS_MDBFlag = string.Empty;

        TerminalDatatypeEventData objTerminalDatatypeEventData = new TerminalDatatypeEventData();

        ds = objTerminalDatatypeEventData.Select_TerminalDatatype("AllActive");

        if (ds.Tables.Count > 0)
        {
            dt = ds.Tables[0].Copy();
        }

        if (dt.Rows.Count > 0)
        {
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["FileType"] != System.DBNull.Value)
                {
                    strConnectionStringValue = Encryption.Decrypt(Convert.ToString(dr["ConnectionString"]), "");
                    strTableName = Convert.ToString(dr["TableName"]);
                    strRDBMS_MDBFlag = Convert.ToString(dr["RDBMS_MDB_Flag"]);
                    if (Convert.ToString(dr["FileType"]) == "RDBMS")
                    {
                        strFieldName = Convert.ToString(dr["RDBMS_CardNo"]);

                        objEmployee.BioAdminUpdate(strConnectionStringValue, strTableName, strRDBMS_MDBFlag, strFieldName, strSwipecardNo);
                    }
                    else if (Convert.ToString(dr["FileType"]) == "MDB")
                    {
                        strFieldName = Convert.ToString(dr["MDB_CardNo"]);
                        string[] strMDBConn = strConnectionStringValue.Split(';');
                        string strType = "Data Source";
                        strType = strType.ToUpper();
                        string strMDBConn_Key = string.Empty;
                        string strMDBConn_Value = string.Empty;
                        // The key is matched case-insensitively by upper-casing both sides, with
                        // no trimming, so "data source=x" matches but " Data Source =x" does not.
                        // The loop stops one segment short of the end, which fits a string ending
                        // in ';'. A Data Source written as the final segment without a trailing
                        // ';' is not read, so the path stays empty and the update is skipped.
                        for (int i = 0; i < strMDBConn.Length - 1; i++)
                        {
                            string[] strMDBConnNew = strMDBConn[i].Split('=');
                            string strMDBConn_Key_Frm_File = Convert.ToString(strMDBConnNew[0]);
                            strMDBConn_Key_Frm_File = strMDBConn_Key_Frm_File.ToUpper();

                            if (strType == strMDBConn_Key_Frm_File)
                            {
                                strMDBConn_Value = Convert.ToString(strMDBConnNew[1]);
                            }
                        }
                        if (File.Exists(strMDBConn_Value))
                        {
                            objEmployee.BioAdminUpdate(strConnectionStringValue, strTableName, strRDBMS_MDBFlag, strFieldName, strSwipecardNo);
                        }
                        // Cleared so a later MDB row cannot reuse this row's path.
                        strMDBConn_Value = string.Empty;
                    }
                }
            }
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// This event is used to fill basic details like lookup controls,UserGroup,Route,Leavepolicy
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    protected override void Page_Load(object sender, EventArgs e)
    {
        // The order below matters. rm and ci must exist before LoadStrings and the alert scripts.
        // Rights are checked before any data work. intYearSettingsId is read before LoadLeaveType.
        // The Session restores on postback must finish before btn_Save_Click, which ASP.NET calls
        // after Page_Load.
        int intLicPage = 0;
        int intPayrollinLic = 0;
        int intESSinLic = 0;
        GC.Collect();

        string language = Convert.ToString(Session["Session_ActiveLanguage"]);
        // Resources load from the App_GlobalResources assembly under the base name held in
        // Session; ci is the thread's current culture, not its UI culture.
        rm = new ResourceManager(language, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        LoadStrings(ci);

        #region "AlertMessages"
        strScript = "";
        strScript += "<script language='javascript'>";
        // Client-side validation takes its messages from these calls, so each argument list must
        // keep the exact order the page's script functions expect; adding or removing a message
        // means changing both sides. Lookups without ci use the thread's current UI culture, while
        // those with ci use the culture read above.
        strScript = strScript + "ChMaxLength500Fun('" + rm.GetString("Alert_Maximumlengthis500", ci) + "');";
        strScript += "SetAlertMessages('"
            + rm.GetString("Alert_Entervalid") + "','"
            + rm.GetString("Alert_number") + "','"
            + rm.GetString("Alert_Enterchildrendetails") + "','"
            + rm.GetString("Alert_Enterspousedetails") + "','"
            + rm.GetString("Alert_SelectorganizationlevelsEmployeeMaster") + "','" 
            + rm.GetString("Alert_EnterEmployeeFirstName") + "',"
            + "'" + rm.GetString("Alert_EnterEmployeeLastName")
            + "','" + rm.GetString("Alert_SelectDOB")
            + "','" + rm.GetString("Alert_InvalidDOB")
            + "','" + rm.GetString("Alert_InvalidDOBRecord")
            + "','" + rm.GetString("Alert_EnterContactAddress")
            + "','" + rm.GetString("Alert_EnterValidEmailId") + "',"
            + "'" + rm.GetString("Alert_EnterEmployeeID")
            + "','" + rm.GetString("Alert_EmployeeIdshouldnotexceed15digits")
            + "','" + rm.GetString("Alert_SelectDOJs")
            + "','" + rm.GetString("Alert_InvalidDOJ")
            + "','" + rm.GetString("Alert_SelectDesignation")
            + "','" + rm.GetString("Alert_EnterPassword") + "',"
            + "'" + rm.GetString("Alert_Passwordshouldbeatleast5character")
            + "','" + rm.GetString("Req_confirmpassword")
            + "','" + rm.GetString("ALert_PasswordAndConfirmNotMatch")
            + "','" + rm.GetString("Alert_EnterCardNo")
            + "','" + rm.GetString("Alert_SelectEffectiveDateforLevel")
            + "','" + rm.GetString("Alert_EnterEmployeeBasicSalary") + "',"
            + "'" + rm.GetString("Alert_BasicSalaryshouldbegreaterthan0")
            + "','" + rm.GetString("Alert_SelectDesignationEffectiveDate")
            + "','" + rm.GetString("Alert_SelectBasicSalaryEffectiveDate")
            + "','" + rm.GetString("Alert_SelectEmployeeCategory")
            + "','" + rm.GetString("Alert_SelectEmployeeType")
            + "','" + rm.GetString("Alert_SelectEffectiveDateforCategory") + "',"
            + "'" + rm.GetString("Alert_SelectEffectiveDateforEmployeeType")
            + "','" + rm.GetString("Alert_OrgLeveleffdateshouldbeequaltoDOJ")
            + "','" + rm.GetString("Alert_DesigeffdateshouldbeequaltoDOJ")
            + "','" + rm.GetString("Alert_BasicsaleffdateshouldbeequaltoDOJ")
            + "','" + rm.GetString("Alert_EmpCateffdateshouldbeequaltoDOJ")
            + "','" + rm.GetString("Alert_EmpTypeeffdateshouldbeequaltoDOJ") + "',"
            + "'" + rm.GetString("Alert_DOJshouldbegreaterthanDOB")
            + "','" + rm.GetString("Alert_ClickCalculateButtontocalProrata")
            + "','" + rm.GetString("Alert_InvalidPassportExpiryDate")
            + "','" + rm.GetString("Alert_InvalidVisaExpiryDate")
            + "','" + rm.GetString("Alert_InvalidAnniversaryDate")
            + "','" + rm.GetString("Alert_SelectLeavePolicy") + "',"
            + "'" + rm.GetString("Alert_SaveEmployeeInformation")
            + "','" + rm.GetString("Alert_ErrorretrievingdatafromAuthority")
            + "','" + rm.GetString("Alert_EmployeeIDalreadyexists")
            + "','" + rm.GetString("Alert_SwipeCardNumberAlreadyExists")
            + "','" + rm.GetString("InactiveDateshouldbegreaterthanDOJ")
            + "','" + rm.GetString("Alert_SelectInActiveDateinOfficalTab")
            + "');";
        strScript = strScript + "SetAlertCheckDate('"
            + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','"
            + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','"
            + rm.GetString("Alert_Invalidyearentry") + "','"
            + rm.GetString("Alert_Invalidmonthentry") + "','"
            + rm.GetString("Alert_Invaliddateentry") + "','"
            + rm.GetString("Alert_IncorrectdateformatDDMONYYYY") + "','"
            + rm.GetString("Alert_Entertime") + "','"
            + rm.GetString("Alert_Invalidvalueforhours") + "','"
            + rm.GetString("Alert_Invalidvalueforminites") + "','"
            + rm.GetString("Alert_Invalidtimeformat1") + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime") + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM") + "','"
            + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','"
            + rm.GetString("Alert_PleaseentervalidDateandTime") + "','"
            + rm.GetString("Alert_Invalidvalueforhours") + "','"
            + rm.GetString("Alert_Invalidvalueforminites") + "');";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci) + "');";
        strScript = strScript + "SetAlert_AjaxChild('"
            + rm.GetString("Alert_EntertheChildrenintherangeof1to10", ci) + "','"
            + rm.GetString("Alert_NoDetailsfoundinChild", ci) + "','"
            + rm.GetString("Alert_Errorinretrivingdetails", ci) + "','"
            + rm.GetString("Alert_InvalidChildDOB", ci) + "');";
        strScript = strScript + "SetAlert_AjaxSpouse('"
            + rm.GetString("Alert_EntertheSpouseintherangeof1to4", ci) + "','"
            + rm.GetString("Alert_NoDetailsfoundinspouse", ci) + "','"
            + rm.GetString("Alert_Errorinretrivingdetailsfromspouse", ci) + "','"
            + rm.GetString("Alert_InvalidSpouseDOB", ci) + "','"
            + rm.GetString("Alert_EntertheSpouseintherangeof1to10", ci) + "');";
        strScript = strScript + "SetAlert_LeavePolicy('"
            + rm.GetString("Alert_FillLeavePolicy") + "','"
            + rm.GetString("Alert_Leavepolicydurationshouldnotbeempty") + "','"
            + rm.GetString("ALert_SelectDate") + "','"
            + rm.GetString("Alert_InValidDate") + "','"
            + rm.GetString("Alert_PolicyStartDateshouldbegreaterthantheDOJ") + "','"
            + rm.GetString("Alert_PolicyDatealreadyExists") + "','"
            + rm.GetString("Alert_FillStartDateandEndDate") + "','"
            + rm.GetString("Alert_NoDetailsfoundinEmpLeave") + "','"
            + rm.GetString("Alert_Errorinretrivingdetails") + "','"
            + rm.GetString("Alert_LeavePolicyNoDetailsfoundinEmpLeave") + "','"
            + rm.GetString("Alert_LeavePolicyErrorinretrivingdetails") + "','"
            + rm.GetString("Alert_PolicyDateContinutyMissing") + "');";
        strScript = strScript + "Alert_LookUp('"
            + rm.GetString("Alert_Errorretrievingdatafromlookup", ci) + "','"
            + rm.GetString("Alert_NoDetailsfoundinLeavePolicy", ci) + "','"
            + rm.GetString("Alert_ErrorinretrivingdetailsfromLeavepolicy", ci) + "');";
        strScript = strScript + "</script>";
        // The whole block is rebuilt and registered on every request, first load and postback
        // alike.
        Page.RegisterStartupScript("SetAlertMessages", strScript);
        #endregion

        // Session.IsNewSession is true when the session was created for this request; the user is
        // alerted, but the page still runs.
        if (Session.IsNewSession == true)
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_NewSessionCreated", ci) + "');";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertShiftAllocationEmployeeAdd", strScript);
        }

        // Convert.ToInt32 turns a missing Session["EmpAutoID"] into 0, so only a non-numeric value
        // reaches the catch, which sends the browser to the index page.
        try
        {

            //Intializing the global variable
            EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        }
        catch (Exception Ex)
        {
            Response.Redirect("../Index.aspx");
            Response.Write(Ex.ToString());
        }
        #region "Pre_conditions"
        // The base page load runs only after localization and the alert scripts are in place;
        // UserRights may then redirect before any data is loaded.
        base.Page_Load(sender, e);

        //Checks the user rights
        UserRights();
        // On a postback the posted employee code is already in txt_EmpID here, so the user name
        // always mirrors it; on the first request both are empty.
        txt_UserName.Text = txt_EmpID.Text;
        blnNoError = true;
        
        // Only the first row of the active year setting is used. Its dates go to hdf_PolVal as
        // short date strings joined by '*', and its id becomes intYearSettingsId.
        DataSet YearSettingsdataSet = objYearsetting.GetActiveYearSettings();

        String strFromDate = String.Empty;
        String strToDate = String.Empty;
        if (YearSettingsdataSet.Tables.Count > 0)
        {
            if (YearSettingsdataSet.Tables[0].Rows.Count > 0)
            {
                strFromDate = Convert.ToString(YearSettingsdataSet.Tables[0].Rows[0]["FromDate"]);
                strToDate = Convert.ToString(YearSettingsdataSet.Tables[0].Rows[0]["ToDate"]);

                DateTime dtFrom = Convert.ToDateTime(strFromDate);
                DateTime dtTo = Convert.ToDateTime(strToDate);

                hdf_PolVal.Value = dtFrom.ToShortDateString() + "*" + dtTo.ToShortDateString();
                intYearSettingsId = Convert.ToInt32(YearSettingsdataSet.Tables[0].Rows[0]["YearSettings_Id"]);
            }
            else
            {
                // With no active year, the user is alerted and sent to the year-settings page, and
                // intYearSettingsId stays 0 for the rest of this request. The same script is
                // registered below when no table comes back at all.
                strScript = "";
                strScript += "<script language='javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
                strScript += "</script>";
                Page.RegisterStartupScript("AlertYearSetting", strScript);
            }
        }
        else
        {
            strScript = "";
            strScript += "<script language='javascript'>";
            strScript = strScript + "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strScript += "</script>";
            Page.RegisterStartupScript("AlertYearSetting", strScript);
        }

        // First request only. The dropdowns keep their items in view state afterwards, so these
        // fills are not repeated on postbacks.
        if (!IsPostBack)
        {
            #region "onload"
            txtInActive.Enabled = false;
            // Hidden1 carries Session["IDateFormat"] to the client.
            Hidden1.Value = (Convert.ToString(Session["IDateFormat"]));
            Page.RegisterStartupScript("divshow", "<script>div_show();</script>");
            txt_EmpFirstName.Focus();
            fillLookupddl();
            fillCategoryddl();
            fillTypeddl();
            GetUserGroupDetails();
            GetRouteDetails();
            fillLeavePolicyddl();
            // Spouse and children counts accept digits only, through the client handler.
            txt_ChildrenNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");
            txt_SpouseNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");


            #region "Branch_Level_Dropdown_Settings"

            hdf_controlID.Value = "0";

            fillDesignation();

            #region "License"
            // When this license check returns 0 the entrance fields are hidden, but fillEntrance
            // still runs, so the dropdown keeps "-Select-"/"0" selected and no entrance is saved.
            payrollConfig = objcommon.CheckPageExistsInLicense(185);//Entrance
            if (payrollConfig == 0)
            {
                divlblEntrance.Style.Add("display", "none");
                divddlEntrance.Style.Add("display", "none");
            }
            #endregion

            fillEntrance();

            BindingEmployeeCategoryandType();

            #endregion
            #endregion

            //Initializing the sessions with null, so that it wont take other employees id while 
            //clicking on the add Employee immediately after the Cancel
            Session["country"] = null;
            Session["state"] = null;
            Session["city"] = null;
            Session["parentLevelId"] = null;
            Session["Designation"] = null;
            Session["Reporting"] = null;
            Session["LeaveSanc"] = null;
            Session["EmployeeData"] = null;
            // The menu call receives the same id 18 that UserRights checks.
            objcommon.menu("EmployeeMaster", "18");
            // Religion "1" is preset after BindingEmployeeCategoryandType has bound the list; the
            // value must be among the bound ids or setting it throws.
            ddlReligion.SelectedValue = "1";

        }
        #endregion

        Page.RegisterStartupScript("pageload", "<script>var checkPageLoad=1;</script>");

        #region "Postback"
        if (IsPostBack)
        {
            try
            {
                #region "Branch_Level_Dropdown_Settings"
                // On postbacks the client's div_show_Post is called instead of div_show.
                Page.RegisterStartupScript("divshow", "<script>div_show_Post();</script>");
                if (Session["country"] != null)
                {
                    intCountry = Convert.ToInt32(Session["country"]);
                }

                if (Session["state"] != null)
                {
                    intState = Convert.ToInt32(Session["state"]);
                }
                if (Session["city"] != null)
                {
                    intNativeplace = Convert.ToInt32(Session["city"]);
                }
                // Designation, reporting and sanctioning choices are restored only when a level is
                // in Session. The reporting lists are rebuilt from the designation before their
                // saved selections are applied, because a value must exist in the list before it
                // can be selected. A Session value of "-Select-" or empty leaves intReporting and
                // intLeaveSancAuthority at 0.
                if (Session["parentLevelId"] != null)
                {
                    intLevelID = Convert.ToInt32(Convert.ToString(Session["parentLevelId"]).Trim());
                    if (Session["Designation"] != null)
                    {
                        intDesignation = Convert.ToInt32(Convert.ToString(Session["Designation"]).Trim());
                        ddl_Designation.SelectedValue = Convert.ToString(Session["Designation"]);
                        fillReportingddl(intDesignation);
                        if (Convert.ToString(Session["Reporting"]) != null && Convert.ToString(Session["Reporting"]) != "-Select-" && Convert.ToString(Session["Reporting"]) != string.Empty)
                        {
                            intReporting = Convert.ToInt32(Convert.ToString(Session["Reporting"]).Trim());
                            ddl_ReportingTo.SelectedValue = Convert.ToString(intReporting);
                        }

                        if (Convert.ToString(Session["LeaveSanc"]) != null && Convert.ToString(Session["LeaveSanc"]) != "-Select-" && Convert.ToString(Session["LeaveSanc"]) != string.Empty)
                        {
                            intLeaveSancAuthority = Convert.ToInt32(Convert.ToString(Session["LeaveSanc"]).Trim());
                            ddl_LeaveSancAuthority.SelectedValue = Convert.ToString(intLeaveSancAuthority);
                        }
                    }

                }
                // Copied here so LeavePolicyData, which runs later in the same request, can read
                // it through dt_EmpPolicy.
                if (Session["Emp_Policy"] != null)
                {
                    dt_EmpPolicy = (DataTable)Session["Emp_Policy"];
                }
                #endregion

            }

            catch (Exception ex)
            {
                Response.Write(ex.ToString());
            }
        }
        #endregion


        #region "General"
        // The status row is hidden only when all three license checks (ids 97, 248 and 98) return
        // 0.
        intLicPage = objcommon.CheckPageExistsInLicense(97);
        intPayrollinLic = objcommon.CheckPageExistsInLicense(248); 
        intESSinLic = objcommon.CheckPageExistsInLicense(98);
        if (intLicPage == 0 && intPayrollinLic == 0 && intESSinLic == 0)
        {
            trStatus.Style.Add("display", "none");
        }
        #endregion

        // For "Express", the OT and compensation-off options are forced off on every request, so a
        // posted checked value is overridden before btn_Save_Click reads it.
        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) == "Express")
        {
            chk_CompOffAndOT.Enabled = false;
            chk_CompOffAndOT.Checked = false;
            chk_OTEligible.Enabled = false;
            chk_OTEligible.Checked = false;
            chk_CompOffEligible.Enabled = false;
            chk_CompOffEligible.Checked = false;
        }
        //ID025
        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express" && Convert.ToString(Session["Demo"]) != "Standard")
        {
            // Runs on postbacks too, so the leave-type textboxes exist for btn_Save_Click. With
            // "Standard", the save handler still calls the leave-type readers, but
            // ViewState["LeaveTypes"] is never set and the grid is empty, so they do nothing.
            LoadLeaveType();
        }
    }

    /// <summary>
    /// This event is used to Add the Employee Master details
    /// </summary>
    protected void btn_Save_Click(object sender, EventArgs e)
    {
        //Validations
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {
            #region "Validation for gender"
            // Validation runs only when an organization level is in Session; otherwise the final
            // else alerts. Gender is Female whenever Male is not checked.
            string strGndr = rbtn_Male.Checked ? "Male" : "Female";

            #endregion

            // These ids feed ValidateLeavePolicyByFilters and are read before the category and
            // type placeholders are rejected further down, so an unselected category or type
            // reaches the filter as 0.
            int intRel = Convert.ToInt32(ddlReligion.SelectedValue);
            int intCatg = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
            int intEmpTyp = Convert.ToInt32(ddlEmpType.SelectedValue);
            // A policy is checked only when one is selected. A count of 0 means it does not fit
            // the chosen category, type, gender and religion, and the save stops.
            if (Convert.ToString(ddl_LeavePolicy.SelectedItem.Value) != "-Select-")
            {
                int intCount = objEmployee.ValidateLeavePolicyByFilters(intCatg, intEmpTyp, strGndr, intRel, Convert.ToInt32(ddl_LeavePolicy.SelectedItem.Value));
                if (intCount == 0)
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectVaildLeavePolicy", ci) + "');", true);
                    return;
                }
            }

            // ValidLeaveTypes also sets Session["PreviousYearCount"], which the joining-date check
            // below depends on, so it must run first.
            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
            {
                if (!ValidLeaveTypes())
                {
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_EnterValidLeaveTaken", ci) + "');", true);
                    tbLeaveType.Focus();
                    return;
                }
            }

            #region "Personal DATA"
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);


            // Each single quote in the names is doubled before they are passed on; the other text
            // fields are passed only trimmed.
            string strEmployeeFirstName = txt_EmpFirstName.Text.Trim().Replace("'", "''");//EmployeeFirstName
            string strEmployeeMiddleName = txt_MName.Text.Trim().Replace("'", "''");//EmployeeMiddleName
            string strEmployeeLastName = txt_LName.Text.Trim().Replace("'", "''");//EmployeeLastName
            string strEmployeeFatherName = txt_FatherName.Text.Trim().Replace("'", "''");//EmployeeFatherName
            string strMotherName = txt_MotherName.Text.Trim().Replace("'", "''");//MothersName

            string strDOB = txt_dob.Text.Trim();
            if (strDOB != "")
            {
                // DateConvertion rewrites each typed date from the format in
                // Session["MDateFormat"]. gstrDateFormat must be set here, before SpouseData,
                // ChildrenData and LeavePolicyData use it for their own dates.
                strDOB = objcommon.DateConvertion(gstrDateFormat, txt_dob.Text.Trim());
            }
            string strDateofBirthAsPerRecord = objcommon.DateConvertion(gstrDateFormat, txt_Recdob.Text.Trim());

            string strBloodGroup = txt_BloodGroup.Text.Trim();
            string strEmailId = txt_EmailID.Text.Trim();

            string strContactAddress = txt_ContactAddress.Text.Trim();
            string strPermanentAddress = txt_PermanentAddress.Text.Trim();
            string strPhoneNumber = txt_PhoneNo.Text.Trim();//PhoneNumber
            string strMobileNumber = txt_MobileNo.Text.Trim();//MobileNumber
            string strMaritalStatus = rbtn_Single.Checked ? "Single" : "Married";
            string strNationality = txt_Nationality.Text.Trim();//Nationality
            string strPersonalMailID = txt_PersonalMailID.Text.Trim();
            string strPassportNo = txt_Passport.Text.Trim();
            string strPExpiry = objcommon.DateConvertion(gstrDateFormat, txt_PExpiry.Text.Trim());
            string strVisaNo = txt_Visa.Text.Trim();
            string strVExpiry = objcommon.DateConvertion(gstrDateFormat, txt_VExpiry.Text.Trim());
            string strVehicleType = ddl_VehicleType.SelectedValue;
            string strVehicleNo = txt_VehicleNo.Text.Trim();
            string strAnniversaryDate = objcommon.DateConvertion(gstrDateFormat, txt_AnniversaryDate.Text.Trim());
            string strDistrict = txt_District.Text.Trim();//District

            int intFlexibleTimings = 0;

            intFlexibleTimings = rbtnFlexibleTimingsYes.Checked ? 1 : 0;//FlexibleTimings

            int intSpouseNo = 0;
            // Spouse and children counts come from the raw Value of the inputs. Blank means 0, and
            // a count above 0 later triggers SpouseData or ChildrenData.
            if (txt_SpouseNo.Value.Trim() != "")
            {
                intSpouseNo = Convert.ToInt32(txt_SpouseNo.Value.Trim());
            }

            int intChildrenNo = 0;
            if (txt_ChildrenNo.Value.Trim() != "")
            {
                intChildrenNo = Convert.ToInt32(txt_ChildrenNo.Value.Trim());
            }

            string strEmployeeID = txt_EmpID.Text.Trim();
            // The level is re-read from Session here rather than trusted from Page_Load, and stays
            // 0 if the key has gone.
            intLevelID = 0;
            if (Session["parentLevelId"] != null)
            {
                intLevelID = Convert.ToInt32(Session["parentLevelId"]);
            }

            int intBusRouteNo = 0;
            if (ddl_BusRouteNo.Text != "-Select-")
            {
                intBusRouteNo = Convert.ToInt32(ddl_BusRouteNo.SelectedValue);
            }
            String strUserGroup = "";
            // Starts at 1 to skip the first item and joins the selected values with commas; for
            // example, groups 3 and 7 selected give "3,7".
            for (int i = 1; i < ddl_UserGroup.Items.Count; i++)
            {
                if (ddl_UserGroup.Items[i].Selected)
                {
                    if (strUserGroup == "")
                    {
                        strUserGroup = ddl_UserGroup.Items[i].Value;
                    }
                    else
                    {
                        strUserGroup = strUserGroup + "," + ddl_UserGroup.Items[i].Value;
                    }
                }
            }
            #endregion
            #region "Official DATA"
            string strEffDateLevel;
            string strDOJ = objcommon.DateConvertion(gstrDateFormat, txt_doj.Text.Trim());
            //Validation For PreviousYear Balance
            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
            {
                // The joining-date rule applies only when ValidLeaveTypes, called above, found a
                // positive previous-year balance.
                if (Convert.ToString(Session["PreviousYearCount"]) == "1")
                {
                    string strDOJCheck = ValidateDOJPreviousYearBalance(strDOJ);
                    if (strDOJCheck != string.Empty)
                    {
                        base.Message(strDOJCheck);
                        phLeaveTypes.Focus();
                        return;
                    }
                }
            }
            // Empty experience and salary become 0; any other text must parse as a float or the
            // handler throws.
            float flUserPreviousExperience = 0;
            if (txt_PrevExperience.Text.Trim() != "")
                flUserPreviousExperience = Convert.ToSingle(txt_PrevExperience.Text.Trim());//PreviousExperience 

            float flUserBasicSalary = 0;
            if (txt_BasicSalary.Text.Trim() != "")
            {

                flUserBasicSalary = Convert.ToSingle(txt_BasicSalary.Text.Trim());//BasicSalary
            }

            string strBasicSalEffdate = objcommon.DateConvertion(gstrDateFormat, txtBasicSalEffDate.Text.Trim());//BasicSalEffDate
            string strDesigneffDate = objcommon.DateConvertion(gstrDateFormat, txt_DesigEffDate.Text.Trim());//DesignationEffDate
            strEffDateLevel = objcommon.DateConvertion(gstrDateFormat, txteffDateLevel.Text.Trim());
            string strEffEmpCatg = objcommon.DateConvertion(gstrDateFormat, txtEmpCatEffDate.Text.Trim());
            string strEffDEmpTyp = objcommon.DateConvertion(gstrDateFormat, txtEmpTypEffDate.Text.Trim());
            string strUserName = txt_UserName.Text.Trim();//UserName
            string strPassword = "<encrypted-default-password>";//Password
            string strQualifAtTheTimeOfJoining = txt_QualAtJoiningTime.Text.Trim();
            string strQualificationDuringEmployment = txt_QualDurEmployment.Text.Trim();

            // The checkbox and radio states become plain booleans; in Express mode Page_Load has
            // already forced the OT and compensation-off boxes off.
            bool isOutdoorEmployee = chk_OutdoorEmployee.Checked == true ? true : false;
            bool isOTEligible = chk_OTEligible.Checked == true ? true : false;
            bool isCompOffEligible = chk_CompOffEligible.Checked == true ? true : false;
            bool isESIEligible = chk_EligibleESI.Checked == true ? true : false;
            bool isPFEligible = chk_EligiblePF.Checked == true ? true : false;
            bool isExcludeFromReport = chk_ReportsExcl.Checked == true ? true : false;//ReportsExclude
            bool isUserActive = rbtn_Active.Checked == true ? true : false;
            bool isHostelWorker = rbtn_HostelYes.Checked == true ? true : false;
            // The inactive date is converted only when Inactive is chosen; otherwise an empty
            // string is sent.
            string isActiveDate = rbtn_Inactive.Checked ? objcommon.DateConvertion(gstrDateFormat, txtInActive.Text.Trim()) : "";//EmployeeStatus


            // The same card number goes to the insert and later to updateBioAdmin.
            string strswipecardno = System.Convert.ToString(txt_SwipeCardNo.Text.Trim());//SwipeCardNo

            // The extension is the text after the last dot, lower-cased, so "photo.JPG" is
            // accepted. A name without a dot uses the whole name as the extension and is rejected.
            // Only jpeg, jpg, bmp and gif pass.
            if (fup_Photo.HasFile == true)
            {
                string fName = fup_Photo.PostedFile.FileName;
                int intIndex = fName.LastIndexOf(".");
                string strExtensionType = fName.Substring(intIndex + 1).ToLower();
                if (strExtensionType == "jpeg" || strExtensionType == "jpg" || strExtensionType == "bmp" || strExtensionType == "gif")
                {
                    image = fup_Photo.FileBytes;
                }
                else
                {
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_PleaseSelectJPGorGIForBMPFileforPhoto", ci) + "');", true);
                    return;
                }
            }
            // Each date check subtracts the birth date and rejects a difference of zero or less,
            // so a date equal to the birth date fails as well as an earlier one. Every check is
            // skipped when the birth date is blank. On failure, the message goes through the
            // client ShowOffical function and the handler returns.
            if (strDOB != "")
            {
                TimeSpan ts = (DateTime.Parse(strDOJ).Subtract(DateTime.Parse(strDOB)));
                if (ts.Ticks <= 0)
                {
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_DOJshouldbegreaterthanDOB", ci) + "');", true);
                    return;
                }
            }

            if (strPExpiry != "")
            {
                if (strDOB != "")
                {
                    TimeSpan ts = (DateTime.Parse(strPExpiry).Subtract(DateTime.Parse(strDOB)));
                    if (ts.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_PassExpiryDateGreaterThanDOB", ci) + "');", true);
                        return;
                    }
                }
            }
            if (strVExpiry != "")
            {
                if (strDOB != "")
                {
                    TimeSpan ts = (DateTime.Parse(strVExpiry).Subtract(DateTime.Parse(strDOB)));
                    if (ts.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_VisaExpiryDategreaterthanDOB", ci) + "');", true);
                        return;
                    }
                }
            }
            if (strAnniversaryDate != "")
            {
                if (strDOB != "")
                {
                    TimeSpan ts = (DateTime.Parse(strAnniversaryDate).Subtract(DateTime.Parse(strDOB)));
                    if (ts.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_AnniversaryDategreaterThanDOB", ci) + "');", true);
                        return;
                    }
                }
            }
            #endregion

            #region"ID025"
            int intEmpCatCode = 0;
            int intEmpTypCode = 0;
            int intReligion = 0;

            // SelectedIndex 0 is the "0" placeholder inserted by fillCategoryddl and fillTypeddl.
            // Religion is read only on this branch, so intReligion stays 0 until a category is
            // chosen.
            if (ddlEmpCatagory.SelectedIndex == 0)
            {
                blnNoError = false;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectEmployeeCategory", ci) + "');", true);
                return;
            }
            else
            {
                intEmpCatCode = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                intReligion = Convert.ToInt32(ddlReligion.SelectedValue);
            }
            if (ddlEmpType.SelectedIndex == 0)
            {
                blnNoError = false;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectEmployeeType", ci) + "');", true);
                return;
            }
            else
            {
                intEmpTypCode = Convert.ToInt32(ddlEmpType.SelectedValue);
            }

            // intDesignation is set only by Page_Load from Session["Designation"]; the dropdown's
            // posted value is not read here.
            if (intDesignation == 0)
            {
                blnNoError = false;
                ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectDesignation", ci) + "');", true);
                return;
            }

            #endregion

            if (blnNoError == true)
            {
                // The duplicate check covers the employee code within the level, with
                // Session["ApplnMode"] passed along; any count above 0 stops the save.
                int intDuplicateCount = objEmployee.CheckDuplicateEmployeeCode(strEmployeeID, intLevelID, Convert.ToBoolean(Session["ApplnMode"]));

                if (intDuplicateCount == 0)
                {
                    // The license check runs only after the duplicate check passes; on failure it
                    // has already registered its own alert, so nothing more is done here.
                    if (CheckNoOfEmployeeForLicense())
                    {

                        // Insert_EmployeeDetails receives nearly every value gathered above in a
                        // fixed positional order. That includes the restored Session ids, the
                        // photo bytes (null if none), the level, and Session["ApplnMode"] last.
                        // Values of the same type in swapped positions would be stored in the
                        // wrong fields.
                        objEmployee.Insert_EmployeeDetails(intLevelID, strUserGroup, intDesignation, intBusRouteNo, strEmployeeFirstName, strEmployeeMiddleName,
                            strEmployeeLastName, strEmployeeFatherName, strMotherName, strDOB, strDateofBirthAsPerRecord, strBloodGroup, strEmailId,
                            strContactAddress, strPermanentAddress, strPhoneNumber, strMobileNumber, strGndr, strMaritalStatus, strNationality,
                            intReligion, image, strPersonalMailID, strPassportNo, strPExpiry, strVisaNo, strVExpiry, strVehicleType, strVehicleNo,
                            strAnniversaryDate, intNativeplace, strDistrict, intState, intCountry, intSpouseNo, intChildrenNo, strEmployeeID, strDOJ,
                            intReporting, intLeaveSancAuthority, flUserPreviousExperience, flUserBasicSalary, isHostelWorker,
                            strUserName, strPassword,
                            strQualifAtTheTimeOfJoining, strQualificationDuringEmployment, isOutdoorEmployee, isCompOffEligible, isOTEligible,
                            isESIEligible, isPFEligible, isExcludeFromReport,
                            isUserActive, strswipecardno, intEmpCatCode, intEmpTypCode, EmployeeID, strBasicSalEffdate, strDesigneffDate, intYearSettingsId,
                            strEffDateLevel, strEffEmpCatg, strEffDEmpTyp, intFlexibleTimings, isActiveDate, txtCustomField1.Text, txtCustomField2.Text, txtCustomField3.Text, txtCustomField4.Text, txtCustomField5.Text,
                            Convert.ToBoolean(Session["ApplnMode"]));

                        if (ddl_EntranceName.SelectedItem.Value != "0")
                        {
                            objEmployee.Insert_EmployeeEntranceDetails(strEmployeeID, Convert.ToInt32(ddl_EntranceName.SelectedItem.Value));
                        }

                        // The new employee's id is looked up by code and level. Every child,
                        // spouse, policy and leave-type insert below is keyed on it, while
                        // EmployeeID is passed alongside as a separate argument.
                        int intEmployeeMaxID = objEmployee.select_MaxEmpID(strEmployeeID, intLevelID);

                        #region "ChildrenSpouse"

                        #region "Children"
                        if (intChildrenNo > 0)
                        {
                            ChildrenData(intEmployeeMaxID);
                        }
                        #endregion

                        #region "Spouse"
                        if (intSpouseNo > 0)
                        {
                            SpouseData(intEmployeeMaxID);
                        }
                        #endregion

                        #endregion

                        #region "LeavePolicy"
                        // LeavePolicyData runs before InsertLeaveTypeDetails and reads the same
                        // grid values to compute year-closure figures.
                        LeavePolicyData(intEmployeeMaxID);
                        #endregion

                        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                        {
                            InsertLeaveTypeDetails(intEmployeeMaxID);
                        }


                        // Clearing these keys stops the next add from starting with this
                        // employee's level, designation and reporting choices.
                        // Session["Emp_Policy"] and Session["EmployeeData"] are left as they are.
                        Session["country"] = null;
                        Session["state"] = null;
                        Session["city"] = null;
                        Session["parentLevelId"] = null;
                        Session["Designation"] = null;
                        Session["Reporting"] = null;
                        Session["LeaveSanc"] = null;
                        if (dt_EmpPolicy != null)
                        {
                            dt_EmpPolicy.Dispose();
                        }

                        #region "update fingerprint db"

                        // The card number is sent out only after all local inserts have been made.
                        updateBioAdmin(strswipecardno);

                        #endregion

                        // This script carries its own tags, hence false below. location.replace
                        // swaps the history entry, so the browser's back button does not return to
                        // the filled form.
                        strScript = "";
                        strScript += "<script language='javascript'>";
                        strScript = strScript + "alert('" + rm.GetString("Alert_Employeeinformaitonsavedsucessfully", ci) + "');";

                        strScript += "location.replace('TA_UI_Master_Employee.aspx');";
                        strScript += "</script>";
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", strScript, false);
                    }
                }
                else
                {
                    // Same code already present within the level; nothing has been inserted.
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_EmployeeIDalreadyexists", ci) + "');", true);
                }
            }
        }
        else
        {
            // No organization level in Session, so nothing is validated or saved.
            blnNoError = false;
            ScriptManager.RegisterStartupScript(this, this.GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');", true);
        }
    }
    #endregion

    #region "ID025"

    /// <summary>
    /// This event is used to Assign the Spouse data to Spouse Table
    /// </summary>
    /// <param name="MaxID">passes the Employee ID as Integer type</param>
    private void SpouseData(int MaxID)
    {
        // hid_Spouse holds entries separated by '*', each written as name,date; for example
        // "A,d1*B,d2" gives two inserts. Field 0 is the name and field 1 the date, converted with
        // gstrDateFormat, which btn_Save_Click sets before calling. An entry without a comma
        // throws. The list is read as it stands, regardless of the spouse count typed in the form.
        string strSpouseList = hid_Spouse.Value;
        char[] validateRequirdSpouse = { ',' };
        char[] validateRequirdSpouse1 = { '*' };
        string[] strspouseArray = new string[] { };
        if (strSpouseList != "")
        {
            string[] strremarks2 = strSpouseList.Split(validateRequirdSpouse1);
            for (int b = 0; b < strremarks2.Length; b++)
            {
                string strChild = strremarks2[b];
                strspouseArray = strChild.Split(validateRequirdSpouse);

                objEmployee.InsertSpouseDetails(MaxID, strspouseArray[0], objcommon.DateConvertion(gstrDateFormat, strspouseArray[1]), EmployeeID);
            }
        }
    }
    /// <summary>
    /// This event is used to Assign the Children data to Children Table
    /// </summary>
    /// <param name="MaxID">passes the Employee ID as Integer type</param>
    private void ChildrenData(int MaxID)
    {
        // Same format and rules as SpouseData, read from hid_Children: '*' between children, ','
        // between name and date.
        string strChildrenList = hid_Children.Value;
        char[] validateRequirdCh = { ',' };
        char[] validateRequirdCh1 = { '*' };
        string[] strchildArray = new string[] { };
        if (strChildrenList != "")
        {
            string[] strremarks = strChildrenList.Split(validateRequirdCh1);
            for (int a = 0; a < strremarks.Length; a++)
            {
                string strChild = strremarks[a];
                strchildArray = strChild.Split(validateRequirdCh);

                objEmployee.InsertChildrenDetails(MaxID, strchildArray[0], objcommon.DateConvertion(gstrDateFormat, strchildArray[1]), EmployeeID);
            }
        }
    }
    /// <summary>
    /// This event is used to Assign the LeavePolicy details to LeavepolicyTable
    /// </summary>
    /// <param name="MaxID">passes the Employee ID as Integer type</param>
    private void LeavePolicyData(int MaxID)
    {
        // hdf_Policy holds '*'-separated entries of start,end,policyId, and "undefined" is treated
        // like empty. For each entry the policy is inserted and its new row id is fetched back by
        // the converted dates and the employee id. Leave days are then written in one of the two
        // ways below.
        string strPolicy = hdf_Policy.Value;
        char[] validateRequirdDate = { ',' };
        char[] validateRequirdDate1 = { '*' };
        string[] strpolicyArray = new string[] { };
        if ((strPolicy != "") && (strPolicy != "undefined"))
        {
            string[] strremarks3 = strPolicy.Split(validateRequirdDate1);
            for (int b = 0; b < strremarks3.Length; b++)
            {
                string strPol = strremarks3[b];
                strpolicyArray = strPol.Split(validateRequirdDate);

                objEmployee.InsertLeavePolicy(MaxID, Convert.ToInt32(strpolicyArray[2]), objcommon.DateConvertion(gstrDateFormat, strpolicyArray[0]), objcommon.DateConvertion(gstrDateFormat, strpolicyArray[1]), EmployeeID);
                int EmppolicyId = objEmployee.select_MaxEmpLeavepolicyIDUpdated(objcommon.DateConvertion(gstrDateFormat, strpolicyArray[0]), objcommon.DateConvertion(gstrDateFormat, strpolicyArray[1]), MaxID);
                // With policy rows in dt_EmpPolicy, each row for this entry's PolicyId becomes a
                // detail row. Unless Session["Demo"] is "Express", it also becomes a year-closure
                // row. That row uses GetMaxDays when the result is above -1 and the policy's
                // MaxDays otherwise; for example, balance 3, taken 1 and a policy row of 10 give
                // 12.
                if (dt_EmpPolicy.Rows.Count > 0)
                {
                    DataRow[] dr_EmpPolicy = dt_EmpPolicy.Select("PolicyId=" + Convert.ToInt32(strpolicyArray[2]));
                    for (int i = 0; i < dr_EmpPolicy.Length; i++)
                    {
                        int policyID = System.Convert.ToInt32(dr_EmpPolicy[i]["PolicyId"]);
                        int intLeaveTypeIDday = System.Convert.ToInt32(dr_EmpPolicy[i]["LeaveTypeId"]);
                        decimal decLeaveMaxDay = System.Convert.ToDecimal(dr_EmpPolicy[i]["MaxDays"]);
                        int intPolicyEmployeeID = System.Convert.ToInt32(dr_EmpPolicy[i]["EmployeeID"]);

                        objEmployee.InsertEmpLeavePolicyDetails(MaxID, EmppolicyId, policyID, intLeaveTypeIDday, decLeaveMaxDay, intPolicyEmployeeID);
                        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                        {
                            if (Convert.ToDecimal(GetMaxDays(intLeaveTypeIDday)) > -1)
                            {
                                objEmployee.InsertYearclosure(intLevelID, MaxID, intLeaveTypeIDday, Convert.ToDecimal(GetMaxDays(intLeaveTypeIDday)), intPolicyEmployeeID);
                            }
                            else
                            {
                                objEmployee.InsertYearclosure(intLevelID, MaxID, intLeaveTypeIDday, decLeaveMaxDay, intPolicyEmployeeID);
                            }
                        }
                    }
                }
                else
                {
                    // Without policy rows, each leave type's balance minus taken goes to year
                    // closure, with MaxID as the last argument where the other branch passes the
                    // policy row's EmployeeID. This branch runs once per policy entry in
                    // hdf_Policy.
                    if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                    {
                        DataTable dt = GetMaxDaysWithoutLeavePolicy();
                        if (dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                int intLeaveTypeIDday = System.Convert.ToInt32(dt.Rows[i]["LeaveTypeId"]);
                                decimal decLeaveMaxDay = System.Convert.ToDecimal(dt.Rows[i]["MaxVal"]);
                                objEmployee.InsertYearclosure(intLevelID, MaxID, intLeaveTypeIDday, decLeaveMaxDay, MaxID);

                            }
                        }
                    }
                }
            }

        }
        else
        {
            // No policy list: unless Session["Demo"] is "Express", the same per-leave-type
            // balances are written once, with MaxID as the last argument.
            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
            {
                DataTable dt = GetMaxDaysWithoutLeavePolicy();
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        int intLeaveTypeIDday = System.Convert.ToInt32(dt.Rows[i]["LeaveTypeId"]);
                        decimal decLeaveMaxDay = System.Convert.ToDecimal(dt.Rows[i]["MaxVal"]);

                        objEmployee.InsertYearclosure(intLevelID, MaxID, intLeaveTypeIDday, decLeaveMaxDay, MaxID);

                    }
                }
            }

        }
    }
    #endregion

    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        // Clears the same Session keys as a successful save plus EmployeeData, then leaves for the
        // employee list; Response.Redirect ends the request.
        Session["country"] = null;
        Session["state"] = null;
        Session["city"] = null;
        Session["parentLevelId"] = null;
        Session["Designation"] = null;
        Session["Reporting"] = null;
        Session["LeaveSanc"] = null;
        Session["EmployeeData"] = null;
        if (dt_EmpPolicy != null)
        {
            dt_EmpPolicy.Dispose();
        }
        Response.Redirect("TA_UI_Master_Employee.aspx");
    }

    /// <summary>
    /// This Method is to bind the Religion details
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        // Binds only ddlReligion from SelectReligion; the category and type lists are filled by
        // fillCategoryddl and fillTypeddl.
        DataSet ds = new DataSet();
        ds = objEmployee.SelectReligion();
        if (ds != null)
        {

            if (ds.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = ds;
                ddlReligion.DataTextField = "Name";
                ddlReligion.DataValueField = "Id";
                ddlReligion.DataBind();
            }
            ds.Dispose();
        }
        foreach (ListItem lstItem in ddlReligion.Items)
        {
            lstItem.Attributes.Add("title", lstItem.Text);
        }
    }
}
