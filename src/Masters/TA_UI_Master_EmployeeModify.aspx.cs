/*
 * Loads one employee's record, named by the Emp_Id query value, into a four-panel edit form
 * (personal, official, leave policy, others) and writes the edited form back through
 * EmployeeEventData. Page_Load runs on every request and prepares the shared state first:
 * localized alert texts for client script, the active year setting, cascading selections restored
 * from Session, and the dynamic previous-year leave table. That table must be rebuilt on every
 * request so that its posted values can be read. On first load, GetEmpDetailsbyID binds the lookup
 * lists in dependency order and selects the stored values. btn_Modify_Click checks dates, lookups,
 * duplicates and the license limit before calling update_Employeedetails, then replaces the
 * children, spouse, leave-type and leave-policy rows and pushes the swipe card to the configured
 * terminal stores.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Globalization;

/// <summary>
/// The page framework creates a new instance for every request, so values that must survive between
/// requests are kept in Session and ViewState, not in the fields below. IRequiresSessionState makes
/// Session available to every handler.
/// </summary>
public class Masters_TA_UI_Master_EmployeeModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Controls declared in the markup, grouped by the Personal, Official, Leave policy and Others
    /// panels. The hidden fields among them carry values that client script builds into the server
    /// handlers.
    /// </summary>
    protected HiddenField hidEmpDesg;
    protected Label lbl_HeaderEmployeeMaster;
    protected SiteMapPath site;
    /// <summary>
    /// Receives Session["IDateFormat"] on first load so that client script can read the date
    /// format.
    /// </summary>
    protected HiddenField Hidden1;
    protected HiddenField hidPreviousYear;
    /// <summary>
    /// Holds the id of the employee being edited, copied from the Emp_Id query value on every
    /// request.
    /// </summary>
    protected HiddenField hdf_EmpID;
    protected HiddenField hdf_RowsMod;
    protected Label lbl_Personal;
    protected Label lbl_Official;
    protected Label lbl_LeavePolicy;
    protected Label lbl_Others;
    protected Label lbl_Mandatory;
    protected Label lblMandat;
    protected Button btn_Personal_main;
    protected Button btn_Official_blur;
    protected Button btn_LeavePolicy_blur;
    protected Button btn_Others_blur;
    protected Label lbl_IndicatesMandatoryFields;
    protected Label lbl_EmployeeFirstName;
    protected TextBox txt_EmpFirstName;
    protected Label lbl_MiddleName;
    protected TextBox txt_MiddleName;
    protected Label lbl_LastName;
    protected TextBox txt_LastName;
    protected Label lbl_FathersName;
    protected TextBox txt_FatherName;
    protected Label lbl_MothersName;
    protected TextBox txt_MotherName;
    protected Label lbl_BloodGroup;
    protected TextBox txt_BloodGroup;
    protected Label lbl_DateofBirth;
    protected TextBox txt_dob;
    protected Label lbl_DateofBirthAsPerRec;
    protected TextBox txt_dobrecord;
    protected Label lbl_EmailID;
    protected TextBox txt_EmailID;
    protected Label lbl_PersonalMailID;
    protected TextBox txt_PerEmailId;
    protected Label lbl_ContactAddress;
    protected TextBox txt_ContactAddress;
    protected Label lbl_PermanentAddress;
    protected TextBox txt_PermanentAddress;
    protected Label lbl_Country;
    protected DropDownList ddl_Country;
    protected Label lbl_State;
    protected DropDownList ddl_State;
    protected Label lbl_City;
    protected DropDownList ddl_City;
    protected Label lbl_District;
    protected TextBox txt_District;
    protected Label lbl_PhoneNumber;
    protected TextBox txt_PhoneNo;
    protected Label lbl_MobileNumber;
    protected TextBox txt_MobileNo;
    protected Label lbl_Gender;
    protected RadioButton rbtn_Male;
    protected RadioButton rbtn_Female;
    protected Label lbl_Maritalstatus;
    protected RadioButton rbtn_Single;
    protected RadioButton rbtn_Married;
    protected Label lbl_Nationality;
    protected TextBox txt_Nationality;
    protected Label lbl_Religion;
    protected DropDownList ddlReligion;
    protected Button ImageButton3;
    protected LinkButton ImageButton4;
    protected LinkButton btn_Next1;
    protected HtmlGenericControl PH_Personal;
    protected Label lblEmployeeMaster;
    protected Button btn_Personal_blur;
    protected Button btn_Official_main;
    protected Button btn_LeavePolicy_blur1;
    protected Button btn_Others_blur1;
    protected Label lblIndicateMandatoryFields;
    protected UserControls_TA_uc_OrgLevel_Filter_Modify uc_orglevel;
    protected Label lbl_DateofJoining;
    protected TextBox txt_doj;
    protected Label lblEffectiveDateLeve;
    protected TextBox txteffDateLevel;
    protected Label lbl_EmployeeID;
    protected TextBox txt_EmpID;
    protected HiddenField hdnNumericExists;
    protected Label lbl_UserGroup;
    protected ListBox ddl_UserGroup;
    protected Label lbl_Designation;
    protected DropDownList ddl_Designation;
    protected Label lblDesigEffectiveDate;
    protected TextBox txt_DesigEffDate;
    protected Label lbl_BasicSalary;
    protected TextBox txt_BasicSalary;
    protected Label lblBasicSalEffectiveDate;
    protected TextBox txtBasicSalEffDate;
    protected Label lblEmpCategory;
    protected DropDownList ddlEmpCatagory;
    protected Label lblEmpCatEffDate;
    protected TextBox txtEmpCatEffDate;
    protected Label lblEmpType;
    protected DropDownList ddlEmpType;
    protected Label lblEmpTypEffDate;
    protected TextBox txtEmpTypEffDate;
    protected Label lbl_ReportingTo;
    protected DropDownList ddl_ReportingTo;
    protected Label lbl_LeaveSanctioninguthority;
    protected DropDownList ddl_LeaveSancAuthority;
    protected HtmlGenericControl trStatus;
    protected Label lbl_CardNo;
    protected TextBox txt_SwipeCardNo;
    protected Label lbl_UserName;
    protected TextBox txt_Username;
    protected Label lbl_PreviousExperience;
    protected TextBox txt_PrevExperience;
    protected Label lbl_Transportation;
    protected DropDownList ddl_BusRouteNo;
    protected Label lbl_Password;
    protected TextBox txt_Password;
    protected Label lbl_ConfirmPassword;
    protected TextBox txt_ConfirmPassword;
    protected CompareValidator CompareValidator1;
    protected Label lbl_QualifactionattheTimeofJoining;
    protected TextBox txt_QualAtJoiningTime;
    protected Label lbl_QualificationduringEmployment;
    protected TextBox txt_QualDurEmployment;
    protected CheckBox chk_OTEligible;
    protected CheckBox chk_CompOffEligible;
    protected CheckBox chk_CompOffAndOT;
    protected Label lbl_HostelWorker;
    protected RadioButton rbtn_HostelYes;
    protected RadioButton rbtn_HostelNo;
    protected CheckBox chk_ReportsExcl;
    protected Label lblIsFlexibleTimings;
    protected RadioButton rbtnFlexibleTimingsYes;
    protected RadioButton rbtnFlexibleTimingsNo;
    protected HtmlGenericControl divRadioFlexibleTimings;
    protected HtmlGenericControl divLabelFlexible;
    protected Label lbl_EmployeeStatus;
    protected RadioButton rbtn_Active;
    protected RadioButton rbtn_Inactive;
    protected HtmlInputImage Image1;
    protected HtmlGenericControl dvDatePicker;
    protected Label lblIsActiveDate;
    protected TextBox txtInActive;
    protected CheckBox chk_EligibleESI;
    protected CheckBox chk_EligiblePF;
    protected CheckBox chk_OutdoorEmployee;
    protected Label lbl_Photo;
    protected System.Web.UI.WebControls.Image img_Photo;
    protected FileUpload fup_Photo;
    protected Button btn_Modify;
    protected LinkButton btn_Back1;
    protected LinkButton btn_Cancel;
    protected LinkButton btn_Next2;
    /// <summary>
    /// Fallback parent org-level id, read by btn_Modify_Click when Session["parentLevelId"] reads
    /// as 0.
    /// </summary>
    protected HiddenField hdf_orgLevel;
    protected HiddenField hdf_Levelalert;
    protected ValidationSummary ValidationSummary3;
    protected HtmlGenericControl PH_Official;
    protected Label lblEmployeeMaster1;
    protected Button btn_Personal_blur1;
    protected Button btn_Official_blur1;
    protected Button btn_LeavePolicy_main;
    protected Button btn_Others_blur2;
    protected HtmlGenericControl divLeavePolicyDuration;
    protected Label lbl_PolicyName1;
    protected DropDownList ddl_LeavePolicy;
    protected LinkButton btn_AddPolicy;
    protected LinkButton btn_View;
    protected LinkButton Button1;
    protected HtmlGenericControl div_policy;
    protected HtmlGenericControl div_Leavepolicy;
    protected HtmlGenericControl div_EmpLeave;
    protected GridView gvPreviousYearLeaveDetail;
    protected HtmlGenericControl dvCurrrentQuota;
    protected Button ButSave;
    protected LinkButton btn_Back2;
    protected LinkButton ImageButton1;
    protected LinkButton btn_Next3;
    protected ValidationSummary ValidationSummary1;
    protected HiddenField hdf_controlID;
    /// <summary>
    /// Set by fillLeavePolicyDetials from the employee's first stored leave-policy row.
    /// </summary>
    protected HiddenField hdf_PolicyID;
    protected HiddenField hdf_PolicyName;
    /// <summary>
    /// Leave-policy ranges posted by the client. Entries are separated by '*' and each entry is
    /// "from,to,policyId" in the session date format. The marker value MappedPolicy@~% means the
    /// stored policy is kept as it is.
    /// </summary>
    protected HiddenField hdf_Policy;
    /// <summary>
    /// Active year start and end as short-date strings joined with '*', set in Page_Load.
    /// </summary>
    protected HiddenField hdf_PolVal;
    protected HiddenField hidLeaveFlag;
    protected ObjectDataSource previousYearLeaveDetailObjectDataSource;
    protected HtmlGenericControl PH_LeavePolicy;
    protected Label lblEmployeeMaster2;
    protected Button btn_Personal_blur2;
    protected Button btn_Official_blur2;
    protected Button btn_LeavePolicy_blur2;
    protected Button btn_Others_main;
    protected Label lbl_PassportNo;
    protected TextBox txt_PassportNo;
    protected Label lbl_PassportexpiryDate;
    protected TextBox txt_PExpiry;
    protected Label lbl_VisaNo;
    protected TextBox txt_VisaNo;
    protected Label lbl_VisaExpiryDate;
    protected TextBox txt_VExpiry;
    protected Label lbl_VehicleType;
    protected DropDownList ddl_VehicleType;
    protected Label lbl_VehicleNumber;
    protected TextBox txt_VehicleNo;
    protected Label lbl_AnniversaryDate;
    protected TextBox txt_AnniversaryDate;
    protected Label lbl_EntranceName;
    protected HtmlGenericControl divlblEntrance;
    protected DropDownList ddl_EntranceName;
    protected HtmlGenericControl divddlEntrance;
    protected Label lbl_NoofSpouse;
    /// <summary>
    /// Spouse and children counts are plain HTML inputs, read through Value and parsed as integers
    /// on save. Their onchange handlers call client functions with the employee id.
    /// </summary>
    protected HtmlInputText txt_SpouseNo;
    protected Label lbl_NoofChildren;
    protected HtmlInputText txt_ChildrenNo;
    protected Label lblCustomField1;
    protected TextBox txtCustomField1;
    protected Label lblCustomField2;
    protected TextBox txtCustomField2;
    protected Label lblCustomField3;
    protected TextBox txtCustomField3;
    protected Label lblCustomField4;
    protected TextBox txtCustomField4;
    protected Label lblCustomField5;
    protected TextBox txtCustomField5;
    /// <summary>
    /// Host for the dynamic previous-year leave table that LoadLeaveTypes builds.
    /// </summary>
    protected PlaceHolder phLeaveTypes;
    /// <summary>
    /// Password typed in the form. When empty on save, the stored password is read back instead, so
    /// the record keeps its current one.
    /// </summary>
    protected HiddenField hdfPass;
    protected LinkButton btn_Back3;
    protected LinkButton btn_Cancel3;
    protected Button btn_Save;
    protected ValidationSummary ValidationSummary4;
    /// <summary>
    /// Children rows from the client, as "name,date" entries separated by '*'. Spouse rows in
    /// hid_Spouse use the same format.
    /// </summary>
    protected HiddenField hid_Children;
    protected HiddenField hid_Spouse;
    protected HtmlGenericControl PH_Others;

    /// <summary>
    /// Resource lookup for all labels and alerts. It is created in Page_Load from the session
    /// language, so every method that reads a text depends on Page_Load having run first.
    /// </summary>
    private ResourceManager rm;
    /// <summary>
    /// Culture passed to most GetString calls. Calls that omit it resolve through the thread's
    /// current UI culture.
    /// </summary>
    private CultureInfo ci;
    /// <summary>
    /// Assigned only by CheckGender inside btn_Modify_Click, so it is still null when
    /// fillLeavePolicyddl runs on first load.
    /// </summary>
    private string strGender;
    /// <summary>
    /// Session["EmpAutoID"]. It is passed as the trailing argument of the update and insert calls
    /// for this record and its child rows.
    /// </summary>
    private int EmployeeID;
    /// <summary>
    /// The employee being edited, from the Emp_Id query value. Convert.ToInt32 gives 0 when the
    /// value is missing and throws FormatException on non-numeric text.
    /// </summary>
    private int intEmpid;
    /// <summary>
    /// Id of the active year setting, or 0 when none is defined. The leave-type loads and writes
    /// and the year-closure delete are scoped by it.
    /// </summary>
    private int intYearSettingsId;
    private DataSet ds_Empdetails;
    /// <summary>
    /// Photo bytes for the update. Filled from the upload, or from the stored photo when no file is
    /// posted, and null when neither exists.
    /// </summary>
    private byte[] image;
    /// <summary>
    /// Per-leave-type policy rows restored from Session["Emp_Policy"] on postback only. It is null
    /// on first load or when the session holds no table, and LeavePolicyData then skips all detail
    /// and year-closure inserts inside its range loop.
    /// </summary>
    private DataTable dt_EmpPolicy;

    private LeaveEventData objLeaveEventData = new LeaveEventData();
    private EmployeeEventData objEmployee = new EmployeeEventData();
    private cls_Common objCommon = new cls_Common();
    private LeaveEventData objLeave = new LeaveEventData();
    private cls_Master_Transportation objRoute = new cls_Master_Transportation();
    private YearSettingsEventData objYearsetting = new YearSettingsEventData();
    private Cls_CheckUser objCheckUser = new Cls_CheckUser();
    private DataSet ds_Checkuser = new DataSet();
    private YearClosureEventdata objYearClosureEventdata = new YearClosureEventdata();
    private int payrollConfig = 0;

    /// <summary>
    /// Dynamic leave table rebuilt on every request by LoadLeaveTypes. Row 0 is the header and data
    /// rows start at index 1, which is why the readers below start at row 1. It stays empty when
    /// LoadLeaveTypes does not run, and every reader then does nothing because it tests Rows.Count
    /// first.
    /// </summary>
    private Table tbLeaveType = new Table();
    private DataSet dsLoadLeavetypes = new DataSet();

    /// <summary>
    /// Level read from the record by GetEmpDetailsbyID. That method runs only on first load, so
    /// during btn_Modify_Click this is still 0.
    /// </summary>
    private int levelID = 0;
    /// <summary>
    /// Level passed to update_Employeedetails and to the year-closure inserts. It is set in
    /// btn_Modify_Click before LeavePolicyData runs.
    /// </summary>
    private int intLevelID = 0;
    /// <summary>
    /// Cascading selections restored from Session on postback. Each stays 0 when its session value
    /// is missing.
    /// </summary>
    private int intCountry = 0;
    private int intState = 0;
    private int intNativeplace = 0;
    private int intDesignation = 0;
    private int intReporting = 0;
    private int intLeaveSancAuthority = 0;
    private string strEPassword = "";
    /// <summary>
    /// Date format used to convert posted dates. It is set in btn_Modify_Click before ChildrenData
    /// and SpouseData run, and both rely on it.
    /// </summary>
    private string gstrDateFormat = "";
    /// <summary>
    /// Cleared by LeavePolicyData when the posted policy ranges overlap. The success alert and the
    /// redirect happen only while it stays true.
    /// </summary>
    private bool checkLeavePolicy = true;
    /// <summary>
    /// Validation result for the current save. The category, type and designation checks set it
    /// false and show an alert without returning.
    /// </summary>
    private bool blnNoError = true;


    /// <summary>
    /// Typed access to the request's profile and application objects, cast from the current
    /// HttpContext.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    /// <summary>
    /// Runs on every request before any click handler. Everything a handler reads from fields (year
    /// setting id, session-restored selections, the dynamic leave table) is prepared here, and the
    /// steps are ordered because later ones use rm, intEmpid and intYearSettingsId.
    /// </summary>
    protected override void Page_Load(object sender, EventArgs e)
    {
        Session["ModeToDisplay"] = "1";
        base.Page_Load(sender, e);
        // Forces a full garbage collection on every request.
        System.GC.Collect();

        String strCopyLang11 = Convert.ToString(Session["Session_ActiveLanguage"]);
        // The resource base name is the session's active language, looked up in the
        // App_GlobalResources assembly on every request.
        rm = new ResourceManager(strCopyLang11, Assembly.Load("App_GlobalResources"));
        ci = Thread.CurrentThread.CurrentCulture;
        site.SiteMapProvider = Convert.ToString(Session["SiteMapProvider"]);
        // Labels are localized before the lists are bound. LoadStrings indexes Items[0] of several
        // dropdowns, so those lists must already hold their markup placeholder when it runs.
        LoadStrings(ci);

        // Builds one startup script that hands localized alert texts to client functions such as
        // SetAlertMessages and SetAlertCheckDate for client-side validation. Each text is embedded
        // between single quotes without escaping, so a resource text containing a quote would end
        // the string early in the generated script.
        String strScript = "";
        strScript += "<script language='javascript'>";
        strScript = strScript + "ChMaxLengthh('" + rm.GetString("Alert_Maximumlengthis250", ci) + "');";
        strScript = strScript + "ChMaxLength500Fun('" + rm.GetString("Alert_Maximumlengthis500", ci) + "');";
        // The argument order must match the parameter order of the client SetAlertMessages
        // function. Texts fetched without ci resolve through the thread's UI culture.
        strScript = strScript + "SetAlertMessages('" + rm.GetString("Alert_Entervalid") + "','" + rm.GetString("Alert_number") + "','" + rm.GetString("Alert_Enterchildrendetails") + "','" + rm.GetString("Alert_Enterspousedetails") + "','" + rm.GetString("Alert_SelectorganizationlevelsEmployeeMaster") + "','" + rm.GetString("Alert_EnterEmployeeFirstName") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_EnterEmployeeLastName") + "','" + rm.GetString("Alert_SelectDOB") + "','" + rm.GetString("Alert_InvalidDOB") + "','" + rm.GetString("Alert_InvalidDOBRecord") + "','" + rm.GetString("Alert_EnterContactAddress") + "','" + rm.GetString("Alert_EnterValidEmailId") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_EnterEmployeeID") + "','" + rm.GetString("Alert_EmployeeIdshouldnotexceed15digits") + "','" + rm.GetString("Alert_SelectDOJ") + "','" + rm.GetString("Alert_InvalidDOJ") + "','" + rm.GetString("Alert_SelectDesignation") + "','" + rm.GetString("Alert_EnterPassword") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_Passwordshouldbeatleast5character") + "','" + rm.GetString("Req_confirmpassword") + "','" + rm.GetString("ALert_PasswordAndConfirmNotMatch") + "','" + rm.GetString("Alert_EnterCardNo") + "','" + rm.GetString("Alert_SelectEffectiveDateforLevel") + "','" + rm.GetString("Alert_EnterEmployeeBasicSalary") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_BasicSalaryshouldbegreaterthan0") + "','" + rm.GetString("Alert_SelectDesignationEffectiveDate") + "','" + rm.GetString("Alert_SelectBasicSalaryEffectiveDate") + "','" + rm.GetString("Alert_SelectEmployeeCategory") + "','" + rm.GetString("Alert_SelectEmployeeType") + "','" + rm.GetString("Alert_SelectEffectiveDateforCategory") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_SelectEffectiveDateforEmployeeType") + "','" + rm.GetString("Alert_OrgLeveleffdateshouldbeequaltoDOJ") + "','" + rm.GetString("Alert_DesigeffdateshouldbeequaltoDOJ") + "','" + rm.GetString("Alert_BasicsaleffdateshouldbeequaltoDOJ") + "','" + rm.GetString("Alert_EmpCateffdateshouldbeequaltoDOJ") + "','" + rm.GetString("Alert_EmpTypeeffdateshouldbeequaltoDOJ") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_DOJshouldbegreaterthanDOB") + "','" + rm.GetString("Alert_ClickCalculateButtontocalProrata") + "','" + rm.GetString("Alert_InvalidPassportExpiryDate") + "','" + rm.GetString("Alert_InvalidVisaExpiryDate") + "','" + rm.GetString("Alert_InvalidAnniversaryDate") + "','" + rm.GetString("Alert_SelectLeavePolicy") + "',";
        strScript = strScript + "'" + rm.GetString("Alert_SaveEmployeeInformation") + "','" + rm.GetString("Alert_ErrorretrievingdatafromAuthority") + "','" + rm.GetString("Alert_EmployeeIDalreadyexists") + "','" + rm.GetString("Alert_SwipeCardNumberAlreadyExists") + "','" + rm.GetString("Alert_ErrorinretrivingdetailsfromLeavepolicymodify") + "','" + rm.GetString("InactiveDateshouldbegreaterthanDOJ") + "','" + rm.GetString("Alert_SelectInActiveDateinOfficalTab") + "');";
        strScript = strScript + "SetAlertCheckDate('" + rm.GetString("Alert_Validmonthdatefourdigit", ci) + "','" + rm.GetString("Alert_Validdatemonthfourdigit", ci) + "','" + rm.GetString("Alert_Invalidyearentry") + "','" + rm.GetString("Alert_Invalidmonthentry") + "','" + rm.GetString("Alert_Invaliddateentry") + "','" + rm.GetString("Alert_IncorrectdateformatDDMONYYYY") + "','" + rm.GetString("Alert_Entertime") + "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "','" + rm.GetString("Alert_Invalidtimeformat1") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMM") + "','" + rm.GetString("Alert_ValiddatemonthMMDDYYHHMMTT") + "','" + rm.GetString("Alert_PleaseentervalidDateandTime") + "','" + rm.GetString("Alert_Invalidvalueforhours") + "','" + rm.GetString("Alert_Invalidvalueforminites") + "');";
        strScript = strScript + "MaxLengthh('" + rm.GetString("Alert_MaximumLengthis", ci)+ "');";
        strScript = strScript + "SetAlert_AjaxChild('" + rm.GetString("Alert_EntertheChildrenintherangeof1to10", ci) + "','" + rm.GetString("Alert_NoDetailsfoundinChild", ci) + "','"+rm.GetString("Alert_Errorinretrivingdetails",ci)+"','" + rm.GetString("Alert_InvalidChildDOB",ci) + "');";
        strScript = strScript + "SetAlert_AjaxSpouse('" + rm.GetString("Alert_EntertheSpouseintherangeof1to4", ci) + "','" + rm.GetString("Alert_NoDetailsfoundinspouse",ci) + "','" + rm.GetString("Alert_Errorinretrivingdetailsfromspouse",ci)+ "','"+rm.GetString("Alert_InvalidSpouseDOB",ci)+ "','" + rm.GetString("Alert_EntertheSpouseintherangeof1to10", ci) + "');";
        strScript = strScript + "SetAlert_LeavePolicy('" + rm.GetString("Alert_FillLeavePolicy") + "','" + rm.GetString("Alert_Leavepolicydurationshouldnotbeempty") + "','" + rm.GetString("ALert_SelectDate") + "','" + rm.GetString("Alert_InValidDate") + "','" + rm.GetString("Alert_PolicyStartDateshouldbegreaterthantheDOJ") + "','" + rm.GetString("Alert_PolicyDatealreadyExists") + "','" + rm.GetString("Alert_FillStartDateandEndDate") + "','" + rm.GetString("Alert_NoDetailsfoundinEmpLeave") + "','" + rm.GetString("Alert_Errorinretrivingdetails") + "','" + rm.GetString("Alert_LeavePolicyNoDetailsfoundinEmpLeave") + "','" + rm.GetString("Alert_LeavePolicyErrorinretrivingdetails") + "','" + rm.GetString("Alert_PolicyDateContinutyMissing") + "','" + rm.GetString("AlertCompOffDayWise") + "');";
        strScript = strScript + "Alert_LookUp('" + rm.GetString("Alert_Errorretrievingdatafromlookup", ci) + "');";

        strScript = strScript + "</script>";
        // Startup scripts are keyed, and a second registration with a key already used in the same
        // request is ignored.
        Page.RegisterStartupScript("SetAlertMessages", strScript);

        // Tells the user when this request started a new session.
        if (Session.IsNewSession == true)
        {
            string strScriptsession = "";

            strScriptsession += "<script language='javascript'>";
            strScriptsession = strScriptsession + "alert('" + rm.GetString("Alert_NewSessionCreated", ci) + "');";
            strScriptsession += "</script>";

            Page.RegisterStartupScript("AlertShiftAllocationEmployeeModify", strScriptsession);
        }
        EmployeeID = Convert.ToInt32(Session["EmpAutoID"]);
        // Runs before any data is loaded, so a user without modify rights is redirected before
        // anything else happens.
        UserRights();

        // The id is also kept in Session["ModifiyEmployeeID"] and hdf_EmpID for later use.
        intEmpid = Convert.ToInt32(Request.QueryString["Emp_Id"]);
        Session["ModifiyEmployeeID"] = Convert.ToString(intEmpid);

        hdf_EmpID.Value = Convert.ToString(intEmpid);
        // Posted values are loaded before Page_Load, so on a postback the username becomes the
        // posted employee code, and that is the value the save handler stores as UserName. On
        // first load the code box is still empty here, and GetEmpDetailsbyID later fills the
        // username from the record.
        txt_Username.Text = txt_EmpID.Text;

        blnNoError = true;  /// Set Validation flag

        // Only the first row of the active year setting is used. It supplies both the client date
        // range and intYearSettingsId.
        DataSet dsYSetting = objYearsetting.GetActiveYearSettings();
        string strYSetting = string.Empty;
        if (dsYSetting.Tables.Count > 0)
        {
            if (dsYSetting.Tables[0].Rows.Count > 0)
            {
                string dStartDate = Convert.ToString(dsYSetting.Tables[0].Rows[0]["FromDate"]);
                string dEndDate = Convert.ToString(dsYSetting.Tables[0].Rows[0]["ToDate"]);
                DateTime dt = Convert.ToDateTime(dStartDate);
                DateTime dt1 = Convert.ToDateTime(dEndDate);
                // For example, start and end dates become "start*end" in the current culture's
                // short date form, so both fit in one hidden field.
                hdf_PolVal.Value = dt.ToShortDateString() + '*' + dt1.ToShortDateString();

                intYearSettingsId = Convert.ToInt32(dsYSetting.Tables[0].Rows[0]["YearSettings_Id"]);
            }
            else
            {
                strYSetting += "<script language='javascript'>";
                strYSetting = strYSetting + "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
                strYSetting += "</script>";
                Page.RegisterStartupScript("AlertYearSetting", strYSetting);
            }
        }
        else
        {
            strYSetting += "<script language='javascript'>";
            strYSetting = strYSetting + "alert('" + rm.GetString("Alert_DefineYearSettinginOrganizationSettings", ci) + "');location.replace('../Organization Settings/Organization_YearSetting.aspx')";
            strYSetting += "</script>";
            Page.RegisterStartupScript("AlertYearSetting", strYSetting);
        }

        txt_EmpFirstName.Focus();

        // Declares the client variable EmpID on every request for the page scripts.
        Page.RegisterStartupScript("pageldMod", "<script>var EmpID=" + @intEmpid + "</script>");
        // First-load work: bind the lists, load the record, and start the client calls that fetch
        // the child rows.
        if (Page.IsPostBack == false)
        {       
            Hidden1.Value = Convert.ToString(Session["IDateFormat"]);

            // checkPageLoad tells client script whether this is the first load (0) or a postback
            // (1).
            Page.RegisterStartupScript("pageld", "<script>var checkPageLoad=0</script>");
            string curPage = "";

            // curPage picks which panel is shown first. Only letters, digits and underscores are
            // accepted, so curPage=Official calls div_showOfficial(), while any other text leaves
            // it empty and calls div_show().
            if ((Request.QueryString["curPage"] != null) && (Convert.ToString(Request.QueryString["curPage"]) != ""))
            {
                string curPageValue = Convert.ToString(Request.QueryString["curPage"]);
                if (System.Text.RegularExpressions.Regex.IsMatch(curPageValue, "^[A-Za-z0-9_]+$"))
                {
                    curPage = curPageValue;
                }
            }

            Page.RegisterStartupScript("divshow", "<script>div_show" + curPage + "();</script>");
            txt_ChildrenNo.Attributes.Add("onchange", "ajaxfunctionModify(" + intEmpid + ");");
            txt_SpouseNo.Attributes.Add("onchange", "ajaxfunctionModify_spouse(" + intEmpid + ");");

            // Order matters. The religion, category and type lists must be bound before
            // GetEmpDetailsbyID selects stored values in them and filters the leave-policy list by
            // those selections. fillLeavePolicyDetials comes last because the policy list it
            // selects from is bound inside GetEmpDetailsbyID.
            BindingEmployeeCategoryandType();
            fillCategoryddl();
            fillTypeddl();
            GetEmpDetailsbyID(intEmpid);
            fillLeavePolicyDetials(intEmpid);

            // Starts client-side loads of the existing children, spouse and leave-policy rows for
            // this employee.
            Page.RegisterStartupScript("upload", "<script>ajaxfunctionModify(" + @intEmpid + ")</script>");
            Page.RegisterStartupScript("spouse", "<script>ajaxfunctionModify_spouse(" + @intEmpid + ")</script>");
            Page.RegisterStartupScript("Employee_LeavePolicy", "<script>ajaxLeavePolicyMod(" + intEmpid + ",'1','" + rm.GetString("Alert_ErrorinretrivingdetailsfromLeavepolicymodify", ci) + "')</script>");
            // Client counters start at "0" on first load.
            hdf_controlID.Value = "0";
            hdf_RowsMod.Value = "0";

            txt_ChildrenNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");
            txt_SpouseNo.Attributes.Add("onkeypress", "javascript:return number_only(event,this);");
            objCommon.menu("EmployeeMaster", "18");
        }
        else
        {
            Page.RegisterStartupScript("pageload", "<script>var checkPageLoad=1</script>");
        }

        // On postback the cascading values come from Session, where GetEmpDetailsbyID put them on
        // first load. The Reporting and LeaveSanc session values copy the dropdown selection,
        // which can be the "-Select-" placeholder, so that text is skipped before Convert.ToInt32
        // would throw on it.
        if (Page.IsPostBack)
        {
            Page.RegisterStartupScript("pagepost", "<script>div_show_Post()</script>");
            try 
            { 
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
                if (Session["Designation"] != null) 
                { 
                    intDesignation = Convert.ToInt32(Session["Designation"]); 
                } 
                if (Session["Reporting"] != null && Convert.ToString(Session["Reporting"]) != "-Select-") 
                { 
                    intReporting = Convert.ToInt32(Session["Reporting"]); 
                } 
                if (Session["LeaveSanc"] != null && Convert.ToString(Session["LeaveSanc"]) != "-Select-") 
                { 
                    intLeaveSancAuthority = Convert.ToInt32(Session["LeaveSanc"]); 
                } 
                if (Session["Emp_Policy"] != null) 
                { 
                    dt_EmpPolicy = (DataTable)Session["Emp_Policy"]; 
                }
            }
            catch (Exception ex) 
            { 
                Response.Write(ex.ToString()); 
            } 
        } 
        // When CheckYearClosed reports a closure for this employee, the controls for adding,
        // calculating and viewing leave policy are hidden.
        int intYClosedCounte = 0;
        intYClosedCounte = objYearClosureEventdata.CheckYearClosed(intEmpid);
        if (intYClosedCounte > 0)
        {
            divLeavePolicyDuration.Visible = false;
            div_Leavepolicy.Visible = false;
            btn_AddPolicy.Visible = false;
            btn_View.Visible = false;
            Button1.Visible = false;
        }

        // check for pages License
        int intPageCountforStatus = 0;
        // The status row is hidden only when all three license page checks return 0.
        int intPageCountforPhotos = 0;
        int intPageEternal = 0;
        intPageCountforStatus = objCommon.CheckPageExistsInLicense(97);
        intPageCountforPhotos = objCommon.CheckPageExistsInLicense(248);
        intPageEternal = objCommon.CheckPageExistsInLicense(98);
        if (intPageCountforStatus == 0 && intPageCountforPhotos == 0 && intPageEternal == 0)
        {
            trStatus.Style.Add("display", "none");
        }

        // Features / Functionalies are disabled in Express Version

        // For Express Version [Function / Features are disabled]
        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) == "Express")
        {
            chk_CompOffAndOT.Enabled = false;
            chk_CompOffAndOT.Checked = false;
            chk_OTEligible.Enabled = false;
            chk_OTEligible.Checked = false;
            chk_CompOffEligible.Enabled = false;
            chk_CompOffEligible.Checked = false;
        }

        // The dynamic leave table is rebuilt on every request, before click handlers run, so its
        // text boxes exist when ValidLeaveTypes, GetMaxDays and UpdateLeaveTypeDetails look them
        // up. It is skipped when Demo is missing, Express or Standard, and then those readers find
        // an empty table.
        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express" && Convert.ToString(Session["Demo"]) != "Standard")
        {
            LoadLeaveTypes();
        }


        // When this license page check returns 0, both the entrance label and the entrance list
        // are hidden.
        payrollConfig = objCommon.CheckPageExistsInLicense(185);
        if (payrollConfig == 0)
        {
            divlblEntrance.Style.Add("display", "none");
            divddlEntrance.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// Binds employee categories, then inserts a "Select" item with value 0 at index 0 even when no
    /// rows came back. btn_Modify_Click treats SelectedIndex 0 as no category chosen. Each item
    /// gets an HTML title attribute so the full text shows as a tooltip.
    /// </summary>
    private void fillCategoryddl()
    {
        DataSet ds_Category = new DataSet();
        string strWhere = "";
        ds_Category = objEmployee.SelectCategoryDetailsEmployee(strWhere);

        if (ds_Category != null)
        {
            if (ds_Category.Tables[0].Rows.Count > 0)
            {
                ddlEmpCatagory.DataSource = ds_Category;
                ddlEmpCatagory.DataTextField = "CategoryName";
                ddlEmpCatagory.DataValueField = "CategoryId";
                ddlEmpCatagory.DataBind();
            }
            ds_Category.Dispose();
        }
        ListItem lstItem = new ListItem();
        lstItem.Value = "0";
        lstItem.Text = "Select";
        ddlEmpCatagory.Items.Insert(0, lstItem);
        foreach (ListItem listItem in ddlEmpCatagory.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }

    /// <summary>
    /// Selects the employee's current leave policy from the first row returned and keeps its id and
    /// name in hidden fields. A DBNull policy leaves the list and the hidden fields unchanged. The
    /// stored id must be among the items fillLeavePolicyddl bound, because setting SelectedValue on
    /// a bound list to an absent value throws.
    /// </summary>
    private void fillLeavePolicyDetials(int employeeid)
    {
        DataSet ly_Details = new DataSet();

        ly_Details = objEmployee.select_EmpLeavepolicyLeaveDetails(employeeid);
        if (ly_Details != null)
        {
            DataTable dtable_Employee = new DataTable();
            dtable_Employee = ly_Details.Tables[0];
            if (dtable_Employee != null)
            {
                if (dtable_Employee.Rows.Count > 0)
                {
                    if (dtable_Employee.Rows[0]["policy_Id"] != DBNull.Value)
                    {
                        ddl_LeavePolicy.SelectedValue = Convert.ToString(dtable_Employee.Rows[0]["policy_Id"]);

                        hdf_PolicyID.Value = Convert.ToString(dtable_Employee.Rows[0]["policy_Id"]);
                        hdf_PolicyName.Value = Convert.ToString(dtable_Employee.Rows[0]["PolicyName"]);

                    }
                }
                dtable_Employee.Dispose();
            }
            ly_Details.Dispose();
        }
    }

    /// <summary>
    /// Binds employee types the same way as categories, with a "Select"/0 placeholder at index 0
    /// that btn_Modify_Click reads as no type chosen.
    /// </summary>
    private void fillTypeddl()
    {
        DataSet ds_type = new DataSet();
        string strWhere = "";
        ds_type = objEmployee.SelectTypeDetailsEmployee(strWhere);

        if (ds_type != null)
        {
            if (ds_type.Tables[0].Rows.Count > 0)
            {
                ddlEmpType.DataSource = ds_type;
                ddlEmpType.DataTextField = "TypeName";
                ddlEmpType.DataValueField = "TypeId";
                ddlEmpType.DataBind();
            }
            ds_type.Dispose();
        }
        ListItem lstItem = new ListItem();
        lstItem.Value = "0";
        lstItem.Text = "Select";
        ddlEmpType.Items.Insert(0, lstItem);
        foreach (ListItem listItem in ddlEmpType.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }

    }

    /// <summary>
    /// Binds the religion list. No placeholder is inserted, so the first religion is selected
    /// unless a stored value replaces it. Save converts the selected value with Convert.ToInt32, so
    /// the values must be numeric.
    /// </summary>
    private void BindingEmployeeCategoryandType()
    {
        DataSet ds_4 = new DataSet();
        ds_4 = objEmployee.SelectReligion();
        if (ds_4 != null)
        {
            if (ds_4.Tables[0].Rows.Count > 0)
            {
                ddlReligion.DataSource = ds_4;
                ddlReligion.DataTextField = "Name";
                ddlReligion.DataValueField = "Id";
                ddlReligion.DataBind();
            }
            ds_4.Dispose();
        }

        foreach (ListItem listItem in ddlReligion.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }

    /// <summary>
    /// Validates the posted form in a fixed order. Most failures show one ShowOffical alert and
    /// return at once. The category, type and designation checks instead set blnNoError false and
    /// fall through nested else branches, which keeps the update from running. Only after every
    /// check passes are the core record, entrance, children, leave types, spouse and leave policy
    /// written, in that order.
    /// </summary>
    protected void btn_Modify_Click(object sender, EventArgs e)
    {
        string strDOB = string.Empty;

        /// check Parent Levels are Selected or not
        if (Convert.ToInt32(Session["parentLevelId"]) == 0)
        {
            // Convert.ToInt32 reads a missing session value as 0, so a missing value also falls
            // back to the hidden org-level field. A non-numeric hidden value would throw at the
            // next check.
            Session["parentLevelId"] = Convert.ToString(hdf_orgLevel.Value);
        }
        /// Proceed further manipulations after selecting parent levels
        if (Convert.ToInt32(Session["parentLevelId"]) != 0)
        {
            // Gender is needed both for the policy filter check below and for the update call.
            strGender = CheckGender(rbtn_Male, rbtn_Female);
            /// Passing Filter Parameters
            int intReligionId = Convert.ToInt32(ddlReligion.SelectedValue);
            int intCategoryId = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
            int intTypeId = Convert.ToInt32(ddlEmpType.SelectedValue);

            // The chosen policy must match the employee's category, type, gender and religion. A
            // count of 0 stops the save before anything is written.
            if (Convert.ToString(ddl_LeavePolicy.SelectedItem.Value) != "-Select-")
            {
                int intLeavePolicycount = objEmployee.ValidateLeavePolicyByFilters(intCategoryId, intTypeId, strGender, intReligionId, Convert.ToInt32(ddl_LeavePolicy.SelectedItem.Value));
                if (intLeavePolicycount == 0)
                {

                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectVaildLeavePolicy", ci) + "');", true);
                    return;
                }
            }

            // Single quotes are doubled in the five name fields before they are passed on. The
            // other text fields are passed trimmed but otherwise unchanged.
            string strEmpFirstName = txt_EmpFirstName.Text.Trim().Replace("'", "''");
            string strMiddleName = txt_MiddleName.Text.Trim().Replace("'", "''");
            string strLastName = txt_LastName.Text.Trim().Replace("'", "''");
            string strFatherName = txt_FatherName.Text.Trim().Replace("'", "''");
            string strMotherName = txt_MotherName.Text.Trim().Replace("'", "''");
            gstrDateFormat = Convert.ToString(Session["MDateFormat"]);
            // Date of birth is optional. When blank, strDOB stays empty and every comparison
            // against it below is skipped.
            if (txt_dob.Text != "")
            {
                strDOB = objCommon.DateConvertion(gstrDateFormat, txt_dob.Text.Trim());

            }
            else
            {
            }

            string strDOBRecord = objCommon.DateConvertion(gstrDateFormat, txt_dobrecord.Text.Trim());

            string strBloodGroup = txt_BloodGroup.Text.Trim();
            string strEmailId = txt_EmailID.Text.Trim();
            string strContactAddress = txt_ContactAddress.Text.Trim();
            string strPermanentAddress = txt_PermanentAddress.Text.Trim();
            string strPhoneNo = txt_PhoneNo.Text.Trim();
            string strMNumber = txt_MobileNo.Text.Trim();
            string strMStatus = CheckMstatus(rbtn_Single, rbtn_Married);
            string strNationality = txt_Nationality.Text.Trim();
            string strPerEmailId = txt_PerEmailId.Text.Trim();
            string strPassportNo = txt_PassportNo.Text.Trim();
            string strPExpiry = objCommon.DateConvertion(gstrDateFormat, txt_PExpiry.Text.Trim());
            string strVisaNo = txt_VisaNo.Text.Trim();
            string strVExpiry = objCommon.DateConvertion(gstrDateFormat, txt_VExpiry.Text.Trim());
            string strVehicleType = ddl_VehicleType.SelectedItem.Text;
            string strVehicleNo = txt_VehicleNo.Text.Trim();
            string strAnniversaryDate = objCommon.DateConvertion(gstrDateFormat, txt_AnniversaryDate.Text.Trim());
            string strDistrict = txt_District.Text.Trim();
            // If both flexible buttons read checked, "No" wins because it is tested last. If
            // neither is checked the value stays 0.
            int intIsFlexible = 0;
            if (rbtnFlexibleTimingsYes.Checked == true)
            {
                intIsFlexible = 1;
            }
            if (rbtnFlexibleTimingsNo.Checked == true)
            {
                intIsFlexible = 0;
            }

            // An empty count becomes 0. Non-numeric text throws FormatException, and client key
            // filtering on these inputs is the only guard.
            int intSpouseNo = 0;
            if (txt_SpouseNo.Value.Trim() != "")
            {
                intSpouseNo = Convert.ToInt32(txt_SpouseNo.Value.Trim());

            }
            else
            {
                intSpouseNo = 0;
            }

            int intChildrenNo = 0;
            if (txt_ChildrenNo.Value.Trim() != "")
            {
                intChildrenNo = Convert.ToInt32(txt_ChildrenNo.Value.Trim());

            }
            else
            {
                intChildrenNo = 0;
            }

            string strEmpCode = txt_EmpID.Text.Trim();

            // The top of this handler assigned the session value whenever it read as 0, so the
            // session branch is the one taken.
            if (Session["parentLevelId"] != null)
            {
                intLevelID = Convert.ToInt32(Session["parentLevelId"]);
            }
            else
            {
                intLevelID = levelID;
            }
            int intBus = 0;
            // ListControl.Text returns the selected value, so this compares the selected route's
            // value against the placeholder.
            if (ddl_BusRouteNo.Text == "-Select-")
            {
                intBus = 0;
            }
            else
            {
                intBus = Convert.ToInt32(ddl_BusRouteNo.SelectedValue);
            }
            // Collects the selected user groups as comma-separated ids, starting at index 1 so the
            // first list item is never included. For example, with items 3 and 7 selected the
            // result is "3,7".
            string userGrpIDs = "";

            for (int intcol = 1; intcol < ddl_UserGroup.Items.Count; intcol++)
            {
                if (ddl_UserGroup.Items[intcol].Selected == true)
                {
                    if (userGrpIDs == "")
                    {
                        userGrpIDs = ddl_UserGroup.Items[intcol].Value;
                    }
                    else
                    {
                        userGrpIDs = userGrpIDs + "," + ddl_UserGroup.Items[intcol].Value;
                    }
                }
            }

            // Rejects leave taken above the available balance. As a side effect it sets
            // Session["PreviousYearCount"], which the next check reads, so the two must stay in
            // this order. In editions where the dynamic table was never built it returns true.
            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
            {
                if (!ValidLeaveTypes())
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_EnterValidLeaveTaken", ci) + "');", true);
                    tbLeaveType.Focus();
                    return;
                }

            }

            string strDOJ = objCommon.DateConvertion(gstrDateFormat, txt_doj.Text.Trim());

            // The joining-date check against the previous year runs only when at least one
            // positive previous-year balance was entered.
            if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
            {
                if (Convert.ToString(Session["PreviousYearCount"]) == "1")
                {
                    string strMessage = ValidateDOJPreviousYearBalance(strDOJ);
                    if (strMessage != string.Empty)
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + strMessage + "');", true);
                        phLeaveTypes.Focus();
                        return;
                    }
                }
            }

            // A non-positive difference is rejected, so a joining date equal to the birth date
            // fails as well as an earlier one.
            if (strDOB != "")
            {
                System.TimeSpan diffResult = DateTime.Parse(strDOJ).Subtract(DateTime.Parse(strDOB));

                if (diffResult.Ticks <= 0)
                {
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_DOJshouldbegreaterthanDOB", ci) + "');", true);
                    return;
                }
            }

            // Passport expiry, visa expiry and anniversary are each compared with the date of
            // birth only when both dates are filled in.
            if (strPExpiry != "")
            {
                if (strDOB != "")
                {
                    System.TimeSpan diffResult = DateTime.Parse(strPExpiry).Subtract(DateTime.Parse(strDOB));

                    if (diffResult.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_PassExpiryDateGreaterThanDOB", ci) + "');", true);
                        return;
                    }
                }
            }


            if (strVExpiry != "")
            {
                if (strDOB != "")
                {
                    System.TimeSpan diffResult = DateTime.Parse(strVExpiry).Subtract(DateTime.Parse(strDOB));
                    if (diffResult.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_VisaExpiryDategreaterthanDOB", ci) + "');", true);
                        return;
                    }
                }
            }

            if (strAnniversaryDate != "")
            {
                if (strDOB != "")
                {
                    System.TimeSpan diffResult = DateTime.Parse(strAnniversaryDate).Subtract(DateTime.Parse(strDOB));
                    if (diffResult.Ticks <= 0)
                    {
                        blnNoError = false;
                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_AnniversaryDategreaterThanDOB", ci) + "');", true);
                        return;
                    }
                }
            }


            // Experience and basic salary are parsed as float in the current culture. Empty text
            // gives 0.
            float intPrevExp = 0;
            if (txt_PrevExperience.Text.Length > 0)
            {
                intPrevExp = Convert.ToSingle(txt_PrevExperience.Text);
            }
            float dBasicSalary = 0;
            if (txt_BasicSalary.Text.Trim() != "")
            {
                dBasicSalary = Convert.ToSingle(txt_BasicSalary.Text.Trim());
            }

            string BasicSalEffectiveDate = objCommon.DateConvertion(gstrDateFormat, txtBasicSalEffDate.Text.Trim());
            string DesigEffectiveDate = objCommon.DateConvertion(gstrDateFormat, txt_DesigEffDate.Text.Trim());
            string LevelEfeDate = objCommon.DateConvertion(gstrDateFormat, txteffDateLevel.Text.Trim());
            string EmpCatEffDate = objCommon.DateConvertion(gstrDateFormat, txtEmpCatEffDate.Text.Trim());
            string EmpTypEffDate = objCommon.DateConvertion(gstrDateFormat, txtEmpTypEffDate.Text.Trim());


            string strUserName = txt_Username.Text.Trim();
            // An empty password field means the password was not changed, so the stored one is
            // read back instead of overwriting it with an empty value.
            string strPassword = hdfPass.Value;
            if (strPassword == string.Empty)
            {
                strPassword = GetStoredPassword(intEmpid);
            }
            string strQualAtJoiningTime = txt_QualAtJoiningTime.Text.Trim();
            string strQualDurEmployment = txt_QualDurEmployment.Text.Trim();
            int intOutDoorJob = CheckOutDoor(chk_OutdoorEmployee);
            int coffeligible = WhetherOTEligible(chk_OTEligible);
            int OTEligible = WhetherCOffEligible(chk_CompOffEligible);
            int ESIEligible = WhetherESIEligible(chk_EligibleESI);
            int PFEligible = WhetherPFEligible(chk_EligiblePF);
            int ExReports = WhetherReportExclude(chk_ReportsExcl);
            int intCheckActive = CheckActiveness(rbtn_Active, rbtn_Inactive);
            bool intCheckHostel = CheckHostelWorker(rbtn_HostelYes, rbtn_HostelNo);
            string strSwipeCardNo = txt_SwipeCardNo.Text.Trim();
            string strInActiveDate;
            // An inactive employee must have an inactive date. An active one sends an empty date.
            if (rbtn_Inactive.Checked == true)
            {
                if (txtInActive.Text == string.Empty)
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_PleaseSelectInActiveDate", ci) + "');", true);
                    return;
                }
                strInActiveDate = objCommon.DateConvertion(gstrDateFormat, txtInActive.Text.Trim());
            }
            else
            {
                strInActiveDate = "";
            }
            // The uploaded photo is accepted by extension only. The extension is the text after
            // the last dot, lowercased, so "photo.JPG" gives "jpg". A name with no dot yields the
            // whole name, which is rejected unless it equals one of the four extensions.
            if (fup_Photo.HasFile)
            {
                string FileName = fup_Photo.PostedFile.FileName;
                int length = FileName.LastIndexOf(".");
                string fileExtension = FileName.Substring(length + 1).ToLower();
                if (fileExtension == "jpeg" || fileExtension == "jpg" || fileExtension == "bmp" || fileExtension == "gif")
                {
                    image = fup_Photo.FileBytes;
                }
                else
                {
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_PleaseSelectJPGorGIForBMPFileforPhoto", ci) + "');", true);
                    return;

                }
            }

            else
            {
                // With no upload, the stored photo bytes are reloaded so the update writes the
                // existing photo back rather than clearing it. Convert.ToString of a DBNull photo
                // is empty, so an employee with no stored photo leaves image null.
                if (fup_Photo.PostedFile.FileName == "")
                {
                    ds_Empdetails = objEmployee.Select_EmployeeDetailsbyId(intEmpid);
                    if (ds_Empdetails.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Photo"]) != "")
                        {
                            image = (byte[])ds_Empdetails.Tables[0].Rows[0]["Photo"];
                        }
                    }
                }
            }

            int intBasicSalaryCount = 0;
            int intCategoryCount = 0;
            int intTypeCount = 0;
            // Index 0 is the "Select" placeholder inserted by fillCategoryddl, and likewise for
            // the type list.
            if (ddlEmpCatagory.SelectedIndex == 0)
            {
                blnNoError = false;
                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectEmployeeCategory", ci) + "');", true);
            }
            else
            {
                intCategoryCount = Convert.ToInt32(ddlEmpCatagory.SelectedValue);
                intReligionId = Convert.ToInt32(ddlReligion.SelectedValue);
                if (ddlEmpType.SelectedIndex == 0)
                {
                    blnNoError = false;
                    ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectEmployeeType", ci) + "');", true);
                }
                else
                {
                    intTypeCount = Convert.ToInt32(ddlEmpType.SelectedValue);

                    // The designation restored from Session in Page_Load wins. The dropdown is
                    // read only when the session held none.
                    if (intDesignation == 0)
                    {
                        intDesignation = Convert.ToInt32(ddl_Designation.SelectedValue);
                    }


                    if (intDesignation == 0)
                    {
                        blnNoError = false;

                        ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_SelectDesignation", ci) + "');", true);
                    }
                    else
                    {
                        // Every earlier path that sets blnNoError false has either returned or
                        // taken a sibling branch, so this reads true here.
                        if (blnNoError == true)
                        {
                            int intcheckdup = 0;
                            // Checks that the employee code is not used by another employee,
                            // excluding this record. 0 means unique.
                            intcheckdup = objEmployee.CheckDuplicateEmployeeCodeupdate(strEmpCode, intEmpid, Convert.ToBoolean(Session["ApplnMode"]));
                            if (intcheckdup == 0)
                            {
                                bool blNoOfEmployee = false;
                                // Passes the employee's stored activeness from ViewState (false
                                // when never set) and the new activeness to the license
                                // employee-count check. A false result stops the save with the
                                // check's own alert.
                                blNoOfEmployee = CheckNoOfEmployeeForLicense(Convert.ToBoolean(ViewState["vsBlActiveness"]), intCheckActive);
                                if (blNoOfEmployee)
                                {
                                    objEmployee.update_Employeedetails(intEmpid, intLevelID, userGrpIDs, intDesignation, intBus,
                                    strEmpFirstName, strMiddleName, strLastName, strFatherName, strMotherName,
                                    strDOB, strDOBRecord, strBloodGroup, strEmailId, strContactAddress, strPermanentAddress,
                                    strPhoneNo, strMNumber, strGender, strMStatus, strNationality, intReligionId, image,
                                    strPerEmailId, strPassportNo, strPExpiry, strVisaNo, strVExpiry, strVehicleType,
                                    strVehicleNo, strAnniversaryDate,
                                    intNativeplace, strDistrict, intState, intCountry, intSpouseNo,
                                    intChildrenNo, strEmpCode, strDOJ, intReporting, intLeaveSancAuthority, intPrevExp,
                                    dBasicSalary, intCheckHostel, strUserName, strPassword, strQualAtJoiningTime, strQualDurEmployment,
                                    intOutDoorJob, OTEligible, coffeligible, ESIEligible, PFEligible, ExReports, intCheckActive, strSwipeCardNo,
                                    intCategoryCount, intTypeCount, EmployeeID, BasicSalEffectiveDate, DesigEffectiveDate, intYearSettingsId, LevelEfeDate, EmpCatEffDate, EmpTypEffDate,
                                    intIsFlexible, strInActiveDate, txtCustomField1.Text, txtCustomField2.Text, txtCustomField3.Text, txtCustomField4.Text, txtCustomField5.Text, Convert.ToBoolean(Session["ApplnMode"]));

                                    if (ddl_EntranceName.SelectedItem.Value != "-Select-")
                                    {
                                        objEmployee.Insert_EmployeeEntranceDetails(strEmpCode, Convert.ToInt32(ddl_EntranceName.SelectedItem.Value));
                                    }

                                    // Existing children rows are always deleted. They are inserted
                                    // again from the hidden field when it holds entries, so an
                                    // empty field clears them. Spouse rows follow the same pattern
                                    // below.
                                    if (hid_Children.Value != "")
                                    {
                                        objEmployee.delete_EmployeeChildren(intEmpid);
                                        ChildrenData(intEmpid);
                                    }
                                    else
                                    {
                                        objEmployee.delete_EmployeeChildren(intEmpid);
                                    }

                                    // Previous-year balances are written after the core update and
                                    // before the spouse and policy rows.
                                    UpdateLeaveTypeDetails(intEmpid);

                                    if (hid_Spouse.Value != "")
                                    {
                                        objEmployee.delete_EmployeeSpouse(intEmpid);
                                        SpouseData(intEmpid);
                                    }
                                    else
                                    {
                                        objEmployee.delete_EmployeeSpouse(intEmpid);
                                    }
                                    // The marker value keeps the stored policy untouched. Any
                                    // other non-empty value is parsed by LeavePolicyData, and an
                                    // empty value removes the employee's leave policy.
                                    if (hdf_Policy.Value != "")
                                    {
                                        if (hdf_Policy.Value == "MappedPolicy@~%")
                                        {
                                        }
                                        else
                                        {
                                            LeavePolicyData(intEmpid);
                                        }
                                    }
                                    else
                                    {
                                        objEmployee.delete_EmployeeLeavePolicy(intEmpid);
                                    }

                                    // On success the cascading session values are cleared so the
                                    // next edit starts fresh, and the browser is sent back to the
                                    // employee list. When LeavePolicyData rejected overlapping
                                    // ranges, no message is shown and the session values stay.
                                    if (checkLeavePolicy == true)
                                    {
                                        Session["country"] = null;
                                        Session["state"] = null;
                                        Session["city"] = null;
                                        Session["Designation"] = null;
                                        Session["Reporting"] = null;
                                        Session["LeaveSanc"] = null;
                                        Session["Rowcount"] = null;
                                        Random random = new Random();
                                        string script = "alert('" + rm.GetString("Alert_EmployeeModifiedSucessfully", ci) + "');location.replace('TA_UI_Master_Employee.aspx');";
                                        ClientScript.RegisterStartupScript(GetType(), "alertBox", script, true);
                                    }
                                    else
                                    {
                                    }
                                    // The swipe card is pushed to the terminal data stores only
                                    // when RawDataCountEmployee returns 0 for that card number.
                                    int intSwipeCardExist = 0;
                                    intSwipeCardExist = objEmployee.RawDataCountEmployee(strSwipeCardNo);
                                    if (intSwipeCardExist == 0)
                                    {
                                        updateBioAdmin(strSwipeCardNo);
                                    }
                                }
                                else
                                {
                                    //Nothing to do
                                }
                            }
                            else
                            {
                                blnNoError = false;
                                ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_EmployeeIDalreadyexists", ci) + "');", true);
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Reached when neither the session nor the hidden field supplied a non-zero parent
            // level.
            blnNoError = false;
            ScriptManager.RegisterStartupScript(this, GetType(), "Alert", "ShowOffical('" + rm.GetString("Alert_Selectallorganizationlevels", ci) + "');", true);
        }
    }

    /// <summary>
    /// Returns the stored Emp_password for the employee, or an empty string when there is no row or
    /// the value is null.
    /// </summary>
    private string GetStoredPassword(int empId)
    {
        DataSet dsStored = objEmployee.Select_EmployeeDetailsbyId(empId);
        if (dsStored != null && dsStored.Tables.Count > 0 && dsStored.Tables[0].Rows.Count > 0
            && dsStored.Tables[0].Rows[0]["Emp_password"] != DBNull.Value)
        {
            return Convert.ToString(dsStored.Tables[0].Rows[0]["Emp_password"]);
        }
        return string.Empty;
    }

    /// <summary>
    /// Reads the employee limit from the license file and asks DVCheckEmployeeCreation whether this
    /// change is allowed. Without a license file it always allows. An unreadable license shows an
    /// alert, sends the browser to the index page and returns false, which blocks the update.
    /// </summary>
    private bool CheckNoOfEmployeeForLicense(bool vsActive, int blActiveness)
    {
        DemoVersion objDemo = new DemoVersion();
        bool blnStatus = true;

        // check License file exists            
        string[] rgFiles = Directory.GetFiles(Server.MapPath("../LicenseFile"), "*.lic");
        int intRetValue = rgFiles.Length;
        if (intRetValue > 0)
        {

            // The last entry of the array from Directory.GetFiles is used. GetFiles does not
            // guarantee any order.
            string strPath = Convert.ToString(rgFiles[intRetValue - 1]);
            FileStream objfilestrem = new FileStream(strPath, FileMode.Open);
            StreamReader srr = new StreamReader(objfilestrem);
            string str1 = (srr.ReadToEnd());
            srr.Close();

            objfilestrem.Close();

            //For Decript License Key

            string sRegDetails = string.Empty;
            try
            {
                sRegDetails = Encryption.Decrypt(str1, "");
            }
            catch
            {

                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_Licenseinformationarenotcorrect", ci) + "');";
                strScript += "location.href='../Index.aspx';";
                strScript += " </script>";
                Page.RegisterStartupScript("AlertLicInfoNotCorrect", strScript);
                return false;

            }

            // The decrypted text is split on '#'. Its first part is split on ',' and the fifth
            // field is parsed as the employee count, so a first part with fewer than five fields
            // throws here.
            string[] strRegInfo = sRegDetails.Split('#');
            string strCaption = Convert.ToString(strRegInfo[0]);
            string[] strCaption1 = strCaption.Split(',');
            int intEmployeeCount = Convert.ToInt32(strCaption1[4]);
            //Check Employment
            blnStatus = objDemo.DVCheckEmployeeCreation("License", intEmployeeCount, vsActive, blActiveness);

            if (blnStatus)
            {
                return true;

            }
            else
            {

                string strScript = "<script language='javascript' type='text/javascript'>";
                strScript = strScript + "alert('" + rm.GetString("Alert_LicensenotallowtomodifyEmployee", ci) + "');";
                strScript += " </script>";
                Page.RegisterStartupScript("setScript", strScript);
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Pushes the swipe card number to every active terminal data store. RDBMS stores are updated
    /// directly. MDB stores are updated only when the file named by their connection string exists.
    /// Rows with no FileType and any other file type are skipped.
    /// </summary>
    private void updateBioAdmin(string strSwipecardNo)
    {
        DataTable dtterminalDtatype = new DataTable();
        DataSet ds_Terminal = new DataSet();
        string connectionSTr = string.Empty;
        string tableName = string.Empty;
        string rdbmsCardNo = string.Empty;
        string flag = string.Empty;
        TerminalDatatypeEventData objGetTerminalDatatype = new TerminalDatatypeEventData();
        ds_Terminal = objGetTerminalDatatype.Select_TerminalDatatype("AllActive");
        if (ds_Terminal.Tables.Count > 0)
        {
            dtterminalDtatype = ds_Terminal.Tables[0].Copy();
        }
        if (dtterminalDtatype.Rows.Count > 0)
        {
            {
                foreach (DataRow drow in dtterminalDtatype.Rows)
                {
                    if (drow["FileType"] != DBNull.Value)
                    {
                        // Each store's connection string is decrypted per row before use.
                        connectionSTr = Encryption.Decrypt(Convert.ToString(drow["ConnectionString"]), "");
                        tableName = Convert.ToString(drow["TableName"]);
                        flag = Convert.ToString(drow["RDBMS_MDB_Flag"]);
                        if (Convert.ToString(drow["FileType"]) == "RDBMS")
                        {
                            rdbmsCardNo = Convert.ToString(drow["RDBMS_CardNo"]);
                            objEmployee.BioAdminUpdate(connectionSTr, tableName, flag, rdbmsCardNo, strSwipecardNo);
                        }
                        else if (Convert.ToString(drow["FileType"]) == "MDB")
                        {
                            // Finds the Data Source value by splitting the connection string on
                            // ';' and each pair on '=', comparing keys in upper case. For
                            // "Provider=P;Data Source=F;" the pairs checked are "Provider=P" and
                            // "Data Source=F", giving F. The last segment after the final ';' is
                            // not examined, so a Data Source written there is not found.
                            string[] strdatasource = connectionSTr.Split(';');
                            string datasourcestr = "Data Source";
                            datasourcestr = datasourcestr.ToUpper();
                            string valstr = string.Empty;
                            string filpath = string.Empty;
                            for (int i = 0; i < strdatasource.Length - 1; i++)
                            {
                                string[] source = strdatasource[i].Split('=');
                                string sourceStr1 = Convert.ToString(source[0]);
                                sourceStr1 = sourceStr1.ToUpper();
                                if (datasourcestr == sourceStr1)
                                {
                                    filpath = Convert.ToString(source[1]);
                                }
                            }
                            // File.Exists is false for the empty path left when no Data Source key
                            // was found, so that store is skipped.
                            if (File.Exists(filpath))
                            {
                                rdbmsCardNo = Convert.ToString(drow["MDB_CardNo"]);
                                objEmployee.BioAdminUpdate(connectionSTr, tableName, flag, rdbmsCardNo, strSwipecardNo);
                            }
                            filpath = string.Empty;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the cascading session values and resets parentLevelId to "0" before going back to the
    /// employee list, so a later edit does not reuse them.
    /// </summary>
    protected void btn_Cancel_Click(object sender, EventArgs e)
    {
        Session["country"] = null;
        Session["state"] = null;
        Session["city"] = null;
        Session["Designation"] = null;
        Session["Reporting"] = null;
        Session["LeaveSanc"] = null;
        Session["Rowcount"] = null;
        Session["parentLevelId"] = "0";
        Response.Redirect("TA_UI_Master_Employee.aspx");
    }

    /// <summary>
    /// Copies the stored record into the form on first load. Each field is copied only when it is
    /// not DBNull and not empty, so controls keep their markup defaults otherwise. Along the way it
    /// binds the dependent lists in order (countries, states, cities, user groups, designations,
    /// reporting persons, routes, entrances, leave policies) and saves the selections in Session
    /// for later postbacks.
    /// </summary>
    private void GetEmpDetailsbyID(int Empid)
    {
        string strToday = DateTime.Today.ToShortDateString();
        ds_Empdetails = new DataSet();
        ds_Empdetails = objEmployee.Select_EmployeeDetailsbyId(Empid);

        bool blnESIelig = false;
        bool blnPFelig = false;
        bool blnExReport = false;
        bool outdoor = false;
        bool OTeligibility = false;
        bool Coffeligibility = false;
        bool blnEmpStatus = false;
        bool HostelWorker = false;

        if (ds_Empdetails != null)
        {
            if (ds_Empdetails.Tables[0].Rows.Count > 0)
            {
                if (ds_Empdetails.Tables[0].Rows[0]["Employee_FirstName"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_FirstName"]) != "")
                {
                    txt_EmpFirstName.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_FirstName"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Employee_MiddleName"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_MiddleName"]) != "")
                {
                    txt_MiddleName.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_MiddleName"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Employee_LastName"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_LastName"]) != "")
                {
                    txt_LastName.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_LastName"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Father_name"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Father_name"]) != "")
                {
                    txt_FatherName.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Father_name"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Mother_name"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Mother_name"]) != "")
                {
                    txt_MotherName.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Mother_name"]);
                }
                DateTime dt = new DateTime();
                DateTime dt1 = new DateTime();
                DateTime dt2 = new DateTime();
                DateTime dt3 = new DateTime();
                DateTime dt4 = new DateTime();
                DateTime dt6 = new DateTime();
                // Dates are formatted with Session["MDateFormat"], the same format
                // btn_Modify_Click reads back through DateConvertion.
                if (ds_Empdetails.Tables[0].Rows[0]["DateofBirth"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["DateofBirth"]) != "")
                {
                    dt = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["DateofBirth"]);
                    txt_dob.Text = dt.ToString(Convert.ToString(Session["MDateFormat"]));

                }
                if (ds_Empdetails.Tables[0].Rows[0]["DateofBirth_Record"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["DateofBirth_Record"]) != "")
                {
                    dt1 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["DateofBirth_Record"]);
                    txt_dobrecord.Text = dt1.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["LevelEffDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["LevelEffDate"]) != string.Empty)
                {
                    dt6 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["LevelEffDate"]);
                    txteffDateLevel.Text = dt6.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Blood_Group"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Blood_Group"]) != "")
                {
                    txt_BloodGroup.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Blood_Group"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["EmailId"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["EmailId"]) != "")
                {
                    txt_EmailID.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["EmailId"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Contact_Address"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Contact_Address"]) != "")
                {
                    txt_ContactAddress.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Contact_Address"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Permanent_Address"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Permanent_Address"]) != "")
                {
                    txt_PermanentAddress.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Permanent_Address"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Phone_Number"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Phone_Number"]) != "")
                {
                    txt_PhoneNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Phone_Number"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Mobile_Number"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Mobile_Number"]) != "")
                {
                    txt_MobileNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Mobile_Number"]);
                }

                if (ds_Empdetails.Tables[0].Rows[0]["Photo"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Photo"]) != "")
                {
                    try
                    {
                        // Deletes any cached Employee_Photo_{id}.bmp under the Masters folder of
                        // the application base path, then decodes the stored bytes with
                        // System.Drawing and saves them under the page-relative file name. A byte
                        // array that is not an image makes Image.FromStream throw, and the
                        // exception text is written into the response.
                        DirectoryInfo O_DInfo = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory + "Masters");
                        FileInfo[] o_FileInfo = O_DInfo.GetFiles("Employee_Photo_" + @intEmpid + ".bmp");
                        foreach (FileInfo o_file in o_FileInfo)
                        {
                            System.IO.File.Delete(AppDomain.CurrentDomain.BaseDirectory + "Masters\\" + Convert.ToString(o_file));
                        }
                        Random rnd = new Random();

                        string FileName = "Employee_Photo_" + @intEmpid + ".bmp";

                        Byte[] imgbyte = (Byte[])ds_Empdetails.Tables[0].Rows[0]["Photo"];
                        MemoryStream mStream = new MemoryStream(imgbyte);
                        System.Drawing.Image img1 = System.Drawing.Image.FromStream(mStream);
                        img1.Save(Server.MapPath(FileName));
                        img1.Dispose();

                        // The random query value gives each load a new URL, so the browser fetches
                        // the freshly written file instead of a cached copy.
                        img_Photo.ImageUrl = FileName + "?rnd=" + rnd.NextDouble();
                    }

                    catch (Exception ex)
                    {
                        Response.Write(ex.ToString());
                    }

                }
                else
                {
                    img_Photo.ImageUrl = "../dist/img/emp-photo.png";
                }

                // Gender and marital status are captured here and applied to the radio buttons at
                // the end.
                string strgender = "";
                string strmaritalstatus = "";
                if (ds_Empdetails.Tables[0].Rows[0]["Gender"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Gender"]) != "")
                {

                    strgender = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Gender"]);

                }

                if (ds_Empdetails.Tables[0].Rows[0]["Marital_status"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Marital_status"]) != "")
                {

                    strmaritalstatus = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Marital_status"]);

                }

                if (ds_Empdetails.Tables[0].Rows[0]["Nationality"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Nationality"]) != "")
                {
                    txt_Nationality.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Nationality"]);
                }
                // The stored religion id must be present in the bound list, because FindByValue
                // returns null for an absent value.
                if (ds_Empdetails.Tables[0].Rows[0]["ReligionId"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["ReligionId"]) != "")
                {
                    if (ddlReligion.Items.FindByValue(Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["ReligionId"])).Enabled)
                    {
                        ddlReligion.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["ReligionId"]);
                    }
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Personal_mailid"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Personal_mailid"]) != "")
                {
                    txt_PerEmailId.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Personal_mailid"]);
                }

                // Countries must be bound before the stored country can be selected.
                fillLookupddl();

                string intcountry;
                string intstate;
                string intnative;
                intcountry = String.Empty;
                intstate = String.Empty;
                intnative = String.Empty;

                if (ds_Empdetails.Tables[0].Rows[0]["country"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["country"]) != "")
                {
                    ddl_Country.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["country"]);

                    intcountry = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["country"]);

                    // A value of "0" means not set and stops the cascade. Otherwise each level
                    // fills the next list (country to states, state to cities) and is saved in
                    // Session so that Page_Load can restore it on postback.
                    if (intcountry != "0")
                    {


                        intCountry = Convert.ToInt32(ddl_Country.SelectedValue);
                        Session["country"] = ddl_Country.SelectedValue;
                        fillStateddl(intCountry);

                        if (ds_Empdetails.Tables[0].Rows[0]["state"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["state"]) != "")
                        {
                            ddl_State.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["state"]);

                            intstate = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["state"]);

                            if (intstate != "0")
                            {


                                intState = Convert.ToInt32(ddl_State.SelectedValue);
                                Session["state"] = ddl_State.SelectedValue;
                                fillCityddl(intState);

                                if (ds_Empdetails.Tables[0].Rows[0]["Native_Place"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Native_Place"]) != "")
                                {
                                    ddl_City.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Native_Place"]);

                                    intnative = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Native_Place"]);

                                    if (intnative != "0")
                                    {


                                        intNativeplace = Convert.ToInt32(ddl_City.SelectedValue);
                                        Session["city"] = ddl_City.SelectedValue;


                                    }
                                }
                            }
                        }
                    }


                }


                if (ds_Empdetails.Tables[0].Rows[0]["LevelID"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["LevelID"]) != "")
                {
                    // The employee's level is also saved in Session["parentLevelId_modify"].
                    Session["parentLevelId_modify"] = Convert.ToInt32(ds_Empdetails.Tables[0].Rows[0]["LevelID"]);
                    levelID = Convert.ToInt32(ds_Empdetails.Tables[0].Rows[0]["LevelID"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["IsFlexible"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["IsFlexible"]) != "")
                {

                    // Only 0 and 1 set the flexible radio buttons. Any other value leaves both at
                    // their markup state.
                    if (Convert.ToInt32(ds_Empdetails.Tables[0].Rows[0]["IsFlexible"]) == 0)
                    {
                        rbtnFlexibleTimingsNo.Checked = true;
                        rbtnFlexibleTimingsYes.Checked = false;

                    }
                    else if (Convert.ToInt32(ds_Empdetails.Tables[0].Rows[0]["IsFlexible"]) == 1)
                    {
                        rbtnFlexibleTimingsYes.Checked = true;
                        rbtnFlexibleTimingsNo.Checked = false;

                    }
                }
                int level = 0;

                // Uses the first row of the parent-level result for the employee's level, or 0
                // when there are no rows. That level decides whether flexible timings are shown
                // and which designations are listed.
                org_levelsEventData objOrgLevel = new org_levelsEventData();
                objOrgLevel.GetOrgParentLevels_FromID(levelID);
                DataSet datasetlevel = new DataSet();
                datasetlevel = objOrgLevel.GetOrgParentLevels();
                if (datasetlevel != null)
                {
                    if (datasetlevel.Tables[0].Rows.Count > 0)
                    {
                        level = Convert.ToInt32(datasetlevel.Tables[0].Rows[0]["LevelID"]);
                    }
                }

                int intFlexibleCount = 0;

                intFlexibleCount = objEmployee.SelectFlexibleEmployeeDetails(level);

                if (intFlexibleCount > 0)
                {
                    divLabelFlexible.Visible = true;
                    divRadioFlexibleTimings.Visible = true;
                }
                else
                {
                    divLabelFlexible.Visible = false;
                    divRadioFlexibleTimings.Visible = false;
                }



                GetUserGroupDetails();
                if (ds_Empdetails.Tables[0].Rows[0]["UserGroup_Id"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["UserGroup_Id"]) != "")
                {
                    string userGroup_Id = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["UserGroup_Id"]);
                    string[] splitUserGroup_Id = userGroup_Id.Split(",".ToCharArray());

                    // Marks each comma-separated stored group id in the multi-select list and
                    // stops at the first matching item.
                    foreach (string splittedUserGroup_Id in splitUserGroup_Id)
                    {
                        for (int extUsergrid = 0; extUsergrid < ddl_UserGroup.Items.Count; extUsergrid++)
                        {
                            if (ddl_UserGroup.Items[extUsergrid].Value == splittedUserGroup_Id)
                            {
                                ddl_UserGroup.Items[extUsergrid].Selected = true;
                                break;
                            }
                        }
                    }
                }
                fillDesignationddl(level);

                if (ds_Empdetails.Tables[0].Rows[0]["Designation_Id"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Designation_Id"]) != "")
                {


                    ddl_Designation.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Designation_Id"]);
                    Session["DesignationId_modify"] = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Designation_Id"]);


                }

                int intdesignation = 0;
                // Reporting persons depend on the designation, so they are bound only when a
                // designation other than the "-Select-" placeholder is selected. The reporting-to
                // and leave-sanctioning lists are both bound from the same result.
                if (ddl_Designation.SelectedValue != "-Select-")
                {
                    intdesignation = Convert.ToInt32(ddl_Designation.SelectedValue);

                    Session["Designation"] = ddl_Designation.SelectedValue;
                    hidEmpDesg.Value = Convert.ToString(Session["Designation"]);

                    fillReportingddl(intdesignation);
                    if (ds_Empdetails.Tables[0].Rows[0]["Reporting_To"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Reporting_To"]) != "")
                    {
                        ddl_ReportingTo.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Reporting_To"]);
                        Session["Reporting_To_modify"] = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Reporting_To"]);

                    }
                    // Stores whatever is selected, including the placeholder. Page_Load filters
                    // out "-Select-" when it reads the value back.
                    Session["Reporting"] = ddl_ReportingTo.SelectedValue;


                    if (ds_Empdetails.Tables[0].Rows[0]["Leave_Sanc_Authority"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Leave_Sanc_Authority"]) != "")
                    {
                        ddl_LeaveSancAuthority.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Leave_Sanc_Authority"]);

                        Session["Leave_Sanc_Authority_modify"] = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Leave_Sanc_Authority"]);
                    }
                    Session["LeaveSanc"] = ddl_LeaveSancAuthority.SelectedValue;
                }
                if (ds_Empdetails.Tables[0].Rows[0]["EDesigEffectDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["EDesigEffectDate"]) != "")
                {
                    dt2 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["EDesigEffectDate"]);
                    txt_DesigEffDate.Text = dt2.ToString(Convert.ToString(Session["MDateFormat"]));
                }


                if (ds_Empdetails.Tables[0].Rows[0]["Passport_No"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Passport_No"]) != "")
                {
                    txt_PassportNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Passport_No"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Passport_expirydate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Passport_expirydate"]) != "")
                {
                    dt3 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["Passport_expirydate"]);
                    txt_PExpiry.Text = dt3.ToString(Convert.ToString(Session["MDateFormat"])); ;
                }
                // Copied without a guard. Convert.ToString of DBNull gives an empty string.
                txt_VisaNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Visa_No"]);

                if (ds_Empdetails.Tables[0].Rows[0]["Visa_expirydate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Visa_expirydate"]) != "")
                {
                    dt4 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["Visa_expirydate"]);
                    txt_VExpiry.Text = dt4.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Vehicle_Type"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Vehicle_Type"]) != "")
                {
                    // Vehicle type is matched by its text. An unknown text makes FindByText return
                    // null, IndexOf gives -1, and the selection is cleared. The entrance list
                    // below is matched the same way.
                    ddl_VehicleType.SelectedIndex = ddl_VehicleType.Items.IndexOf(ddl_VehicleType.Items.FindByText(Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Vehicle_Type"])));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Vehicle_No"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Vehicle_No"]) != "")
                {
                    txt_VehicleNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Vehicle_No"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Anniversary_Date"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Anniversary_Date"]) != "")
                {
                    dt6 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["Anniversary_Date"]);
                    txt_AnniversaryDate.Text = dt6.ToString(Convert.ToString(Session["MDateFormat"])); ;
                }


                fillEntrance();
                if (ds_Empdetails.Tables[0].Rows[0]["Entrance_Name"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Entrance_Name"]) != "")
                {
                    ddl_EntranceName.SelectedIndex = ddl_EntranceName.Items.IndexOf(ddl_EntranceName.Items.FindByText(Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Entrance_Name"])));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["District"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["District"]) != string.Empty)
                {
                    txt_District.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["District"]);
                }

                if (ds_Empdetails.Tables[0].Rows[0]["Spouse_No"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Spouse_No"]) != string.Empty)
                {
                    txt_SpouseNo.Value = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Spouse_No"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Children_No"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Children_No"]) != string.Empty)
                {
                    txt_ChildrenNo.Value = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Children_No"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Employee_Code_Id"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_Code_Id"]) != string.Empty)
                {
                    txt_EmpID.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_Code_Id"]);
                }

                GetRouteDetails();

                if (ds_Empdetails.Tables[0].Rows[0]["Bus_Id"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Bus_Id"]) != string.Empty)

                {
                    ddl_BusRouteNo.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Bus_Id"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["DateOfJoining"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["DateOfJoining"]) != string.Empty)
                {
                    dt = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["DateOfJoining"]);
                    txt_doj.Text = dt.ToString(Convert.ToString(Session["MDateFormat"]));

                }
                // A stored experience of exactly "0.00", or a missing value, shows as an empty
                // box. Any other string form is shown as is.
                string str = "0.00";
                if (ds_Empdetails.Tables[0].Rows[0]["Prev_Experience"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Prev_Experience"]) != string.Empty)
                {
                    str = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Prev_Experience"]);
                }
                if (str == "0.00")
                {
                    txt_PrevExperience.Text = "";
                }
                else
                {
                    txt_PrevExperience.Text = str;
                }

                // A basic salary whose string form is exactly "0" shows as an empty box.
                string strBasic = "0";
                if (ds_Empdetails.Tables[0].Rows[0]["Basic_Salary"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Basic_Salary"]) != string.Empty)
                {
                    strBasic = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Basic_Salary"]);
                }
                if (strBasic == "0")
                {
                    txt_BasicSalary.Text = "";
                }
                else
                {
                    txt_BasicSalary.Text = strBasic;
                }
                if (ds_Empdetails.Tables[0].Rows[0]["EPayEffectDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["EPayEffectDate"]) != string.Empty)
                {
                    dt2 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["EPayEffectDate"]);
                    txtBasicSalEffDate.Text = dt2.ToString(Convert.ToString(Session["MDateFormat"]));
                }

                if (ds_Empdetails.Tables[0].Rows[0]["CategoryId"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CategoryId"]) != string.Empty)
                {

                    ddlEmpCatagory.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CategoryId"]);

                }
                if (ds_Empdetails.Tables[0].Rows[0]["CategoryEffDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CategoryEffDate"]) != string.Empty)
                {
                    DateTime dt7 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["CategoryEffDate"]);
                    txtEmpCatEffDate.Text = dt7.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                if (ds_Empdetails.Tables[0].Rows[0]["TypeId"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["TypeId"]) != string.Empty)
                {

                    ddlEmpType.SelectedValue = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["TypeId"]);


                }
                if (ds_Empdetails.Tables[0].Rows[0]["TypeEffDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["TypeEffDate"]) != string.Empty)
                {
                    DateTime dt7 = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["TypeEffDate"]);
                    txtEmpTypEffDate.Text = dt7.ToString(Convert.ToString(Session["MDateFormat"]));
                }
                // Must run after category, type and religion are selected above, because the
                // policy list is filtered by those selections.
                fillLeavePolicyddl();

                if (ds_Empdetails.Tables[0].Rows[0]["UserName"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["UserName"]) != string.Empty)
                {
                    txt_Username.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["UserName"]);
                }


                if (ds_Empdetails.Tables[0].Rows[0]["Qual_JoiningTime"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Qual_JoiningTime"]) != string.Empty)
                {
                    txt_QualAtJoiningTime.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Qual_JoiningTime"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Qual_Employment"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Qual_Employment"]) != string.Empty)
                {
                    txt_QualDurEmployment.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Qual_Employment"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["OutDoorJob"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["OutDoorJob"]) != string.Empty)
                {
                    outdoor = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["OutDoorJob"]);
                }

                if (ds_Empdetails.Tables[0].Rows[0]["OT_Eligible"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["OT_Eligible"]) != string.Empty)
                {
                    OTeligibility = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["OT_Eligible"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["CompOff_Eligible"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CompOff_Eligible"]) != string.Empty)
                {
                    Coffeligibility = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["CompOff_Eligible"]);
                }

                if (ds_Empdetails.Tables[0].Rows[0]["ESI_Eligible"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["ESI_Eligible"]) != string.Empty)
                {
                    blnESIelig = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["ESI_Eligible"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["PF_Eligible"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["PF_Eligible"]) != string.Empty)
                {
                    blnPFelig = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["PF_Eligible"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["Report_Exclude"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Report_Exclude"]) != string.Empty)
                {
                    blnExReport = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["Report_Exclude"]);
                }
                // The stored activeness is kept in ViewState for the license check on save, and
                // the inactive-date box is enabled for inactive employees.
                if (ds_Empdetails.Tables[0].Rows[0]["Employee_Status"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Employee_Status"]) != string.Empty)
                {
                    blnEmpStatus = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["Employee_Status"]);

                    if (!blnEmpStatus)
                    {
                        txtInActive.Enabled = true;
                    }
                    ViewState["vsBlActiveness"] = blnEmpStatus;
                }
                if (Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["Employee_Status"]) == false)
                {
                    if (ds_Empdetails.Tables[0].Rows[0]["InActiveDate"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["InActiveDate"]) != string.Empty)
                    {
                        DateTime dtInActive = new DateTime();
                        txtInActive.Enabled = true;
                        dtInActive = Convert.ToDateTime(ds_Empdetails.Tables[0].Rows[0]["InActiveDate"]);
                        txtInActive.Text = dtInActive.ToString(Convert.ToString(Session["MDateFormat"]));
                        // The loaded inactive date is also kept in ViewState["InActiveDate"].
                        ViewState["InActiveDate"] = txtInActive.Text;
                    }
                }

                if (ds_Empdetails.Tables[0].Rows[0]["Hostel"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Hostel"]) != string.Empty)
                {
                    HostelWorker = Convert.ToBoolean(ds_Empdetails.Tables[0].Rows[0]["Hostel"]);
                }

                if (ds_Empdetails.Tables[0].Rows[0]["SwipeCardNo"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["SwipeCardNo"]) != string.Empty)
                {
                    txt_SwipeCardNo.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["SwipeCardNo"]);
                }
                string strPhoto = "";
                if (ds_Empdetails.Tables[0].Rows[0]["Photo"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Photo"]) != string.Empty)
                {
                    strPhoto = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["Photo"]);
                }
                //Custom fields
                if (ds_Empdetails.Tables[0].Rows[0]["CustomField1"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField1"]) != string.Empty)
                {
                    txtCustomField1.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField1"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["CustomField2"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField2"]) != string.Empty)
                {
                    txtCustomField2.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField2"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["CustomField3"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField3"]) != string.Empty)
                {
                    txtCustomField3.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField3"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["CustomField4"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField4"]) != string.Empty)
                {
                    txtCustomField4.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField4"]);
                }
                if (ds_Empdetails.Tables[0].Rows[0]["CustomField5"] != DBNull.Value && Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField5"]) != string.Empty)
                {
                    txtCustomField5.Text = Convert.ToString(ds_Empdetails.Tables[0].Rows[0]["CustomField5"]);
                }

                // Comp-off is applied before OT because checkOTeligible derives the combined
                // comp-off-and-OT box from both boxes.
                checkGender(strgender);
                checkMstatus(strmaritalstatus);
                checkoutdoor(outdoor);
                checkCoffeligible(Coffeligibility);
                checkOTeligible(OTeligibility);
                checkstatus(blnEmpStatus);
                checkHostelWorker(HostelWorker);
                checkESIelig(blnESIelig);
                checkPFelig(blnPFelig);
                checkExclReport(blnExReport);
            }
            ds_Empdetails.Dispose();
        }
    }

    /// <summary>
    /// Binds the candidates for reporting-to and for leave-sanctioning authority from one query on
    /// the designation. If no rows come back, both lists keep their current items.
    /// </summary>
    private void fillReportingddl(int designationID)
    {
        DataSet ds_9 = new DataSet();
        ds_9 = objEmployee.SelectReportingPerson(designationID);
        if (ds_9 != null)
        {
            if (ds_9.Tables[0].Rows.Count > 0)
            {
                ddl_ReportingTo.DataSource = ds_9;
                ddl_ReportingTo.DataTextField = "Employee_FirstName";
                ddl_ReportingTo.DataValueField = "Employee_Id";
                ddl_ReportingTo.DataBind();

                ddl_LeaveSancAuthority.DataSource = ds_9;
                ddl_LeaveSancAuthority.DataTextField = "Employee_FirstName";
                ddl_LeaveSancAuthority.DataValueField = "Employee_Id";
                ddl_LeaveSancAuthority.DataBind();
            }
            ds_9.Dispose();
        }
        foreach (ListItem listItem1 in ddl_ReportingTo.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);
        }
        foreach (ListItem listItem1 in ddl_LeaveSancAuthority.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);

        }
    }
    /// <summary>
    /// Binds designations available at the given org level. The list keeps its current items when
    /// none are returned.
    /// </summary>
    private void fillDesignationddl(int levelID)
    {
        DataSet ds_9 = new DataSet();
        ds_9 = objEmployee.select_Designationdetails(levelID);
        if (ds_9 != null)
        {
            if (ds_9.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = ds_9;
                ddl_Designation.DataTextField = "TitleName";
                ddl_Designation.DataValueField = "TitleId";
                ddl_Designation.DataBind();




            }
            ds_9.Dispose();
        }
        foreach (ListItem listItem1 in ddl_Designation.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);

        }
    }
    /// <summary>
    /// Binds the common designation list into the same dropdown that fillDesignationddl uses.
    /// </summary>
    private void fillDesignation()
    {
        DataSet ds_9 = new DataSet();
        ds_9 = objEmployee.select_CommonDesignation();
        if (ds_9 != null)
        {
            if (ds_9.Tables[0].Rows.Count > 0)
            {
                ddl_Designation.DataSource = ds_9;
                ddl_Designation.DataTextField = "TitleName";
                ddl_Designation.DataValueField = "TitleId";
                ddl_Designation.DataBind();
            }
            ds_9.Dispose();
        }
        foreach (ListItem listItem1 in ddl_Designation.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);

        }

    }

    /// <summary>
    /// Binds states for a country. fillCityddl does the same for cities of a state. An empty result
    /// leaves the current items in place.
    /// </summary>
    private void fillStateddl(int country)
    {
        DataSet state = new DataSet();
        state = objEmployee.SelectStates(country);

        if (state != null)
        {
            if (state.Tables[0].Rows.Count > 0)
            {
                ddl_State.DataSource = state;
                ddl_State.DataTextField = "Title";
                ddl_State.DataValueField = "ID";
                ddl_State.DataBind();

            }
            state.Dispose();
        }
        foreach (ListItem listItem1 in ddl_State.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);

        }
    }
    private void fillCityddl(int state)
    {
        DataSet city = new DataSet();
        city = objEmployee.SelectCities(state);
        if (city != null)
        {
            if (city.Tables[0].Rows.Count > 0)
            {
                ddl_City.DataSource = city;
                ddl_City.DataTextField = "Title";
                ddl_City.DataValueField = "ID";
                ddl_City.DataBind();

            }
            city.Dispose();
        }
        foreach (ListItem listItem1 in ddl_City.Items)
        {
            listItem1.Attributes.Add("title", listItem1.Text);
        }
    }
    /// <summary>
    /// The check* setters copy stored flags onto the form controls and set each control to true or
    /// false explicitly.
    /// </summary>
    private void checkESIelig(bool blESIelig)
    {

        if (blESIelig)
            chk_EligibleESI.Checked = true;
        else
            chk_EligibleESI.Checked = false;
    }
    private void checkPFelig(bool blPFelig)
    {
        if (blPFelig)
            chk_EligiblePF.Checked = true;
        else
            chk_EligiblePF.Checked = false;
    }
    private void checkExclReport(bool blExReport)
    {
        if (blExReport)
            chk_ReportsExcl.Checked = true;
        else
            chk_ReportsExcl.Checked = false;
    }
    /// <summary>
    /// Only the exact texts "Male" and "Female" check a button. Other values leave both unchecked,
    /// and then CheckGender returns an empty gender on save. checkMstatus works the same way for
    /// marital status.
    /// </summary>
    private void checkGender(string strGender)
    {
        if (strGender == "Male")
            rbtn_Male.Checked = true;
        if (strGender == "Female")
            rbtn_Female.Checked = true;
    }
    private void checkMstatus(string mstatus)
    {
        if (mstatus == "Single")
            rbtn_Single.Checked = true;
        if (mstatus == "Married")
            rbtn_Married.Checked = true;
    }

    private void checkoutdoor(bool outdoor)
    {
        if (outdoor)
        {
            chk_OutdoorEmployee.Checked = true;
        }
        else
        {
            chk_OutdoorEmployee.Checked = false;

        }
    }
    private void checkOTeligible(bool OTeligibility)
    {
        if (OTeligibility)
        {
            chk_OTEligible.Checked = true;
        }
        else
        {
            chk_OTEligible.Checked = false;
        }
        // The combined box is checked only when both comp-off and OT are checked, which depends on
        // comp-off having been set just before.
        chk_CompOffAndOT.Checked = chk_CompOffEligible.Checked && chk_OTEligible.Checked;
    }
    private void checkCoffeligible(bool Coffeligibility)
    {
        if (Coffeligibility)
        {
            chk_CompOffEligible.Checked = true;

        }
        else
        {
            chk_CompOffEligible.Checked = false;
        }


    }
    private void checkstatus(bool status)
    {
        if (status)
        {
            rbtn_Active.Checked = true;
        }
        else
        {
            rbtn_Inactive.Checked = true;

        }
    }

    private void checkHostelWorker(bool HostelWorker)
    {
        if (HostelWorker)
        {
            rbtn_HostelYes.Checked = true;
        }
        else
        {
            rbtn_HostelNo.Checked = true;

        }
    }
    /// <summary>
    /// Turns the radio pair back into stored text. The second button wins if both read checked, and
    /// an empty string results when neither is. CheckGender works the same way.
    /// </summary>
    private string CheckMstatus(RadioButton r1, RadioButton r2)
    {
        string str = "";
        if (r1.Checked)
            str = "Single";
        if (r2.Checked)
            str = "Married";
        return str;

    }
    private string CheckGender(RadioButton r1, RadioButton r2)
    {
        string str = "";
        if (r1.Checked)
            str = "Male";
        if (r2.Checked)
            str = "Female";
        return str;

    }

    /// <summary>
    /// Returns 1 for active and 0 for inactive, defaulting to active when neither button is
    /// checked.
    /// </summary>
    private int CheckActiveness(RadioButton r1, RadioButton r2)
    {
        int intactive = 1;

        if (r1.Checked)
            intactive = 1;
        if (r2.Checked)
            intactive = 0;
        return intactive;

    }

    /// <summary>
    /// Defaults to hostel worker when neither button is checked.
    /// </summary>
    private bool CheckHostelWorker(RadioButton r1, RadioButton r2)
    {
        bool blnHostelWorker = true;

        if (r1.Checked)
            blnHostelWorker = true;
        if (r2.Checked)
            blnHostelWorker = false;
        return blnHostelWorker;

    }

    private int CheckOutDoor(CheckBox chkout)
    {
        int intOutdoor = 1;

        if (chkout.Checked)
            intOutdoor = 1;
        if (chkout.Checked == false)
            intOutdoor = 0;
        return intOutdoor;
    }

    /// <summary>
    /// Each Whether* helper maps a checked box to 1 and an unchecked box to 0.
    /// </summary>
    private int WhetherOTEligible(CheckBox OTEligible)
    {
        int intOTEligibility = 0;
        if (OTEligible.Checked)
        {
            intOTEligibility = 1;
        }
        return intOTEligibility;
    }

    private int WhetherCOffEligible(CheckBox CoffEligible)
    {
        int intCoffEligibility = 0;
        if (CoffEligible.Checked)
        {
            intCoffEligibility = 1;
        }
        return intCoffEligibility;
    }
    private int WhetherESIEligible(CheckBox ESIEligible)
    {
        int intESIEligibility = 0;

        if (ESIEligible.Checked)
        {
            intESIEligibility = 1;
        }
        return intESIEligibility;
    }
    private int WhetherPFEligible(CheckBox PFEligible)
    {
        int intPFEligibility = 0;

        if (PFEligible.Checked)
        {
            intPFEligibility = 1;
        }
        return intPFEligibility;
    }
    private int WhetherReportExclude(CheckBox ReportExcl)
    {
        int intReportExcl = 0;

        if (ReportExcl.Checked)
        {
            intReportExcl = 1;
        }
        return intReportExcl;

    }


    /// <summary>
    /// Reads the whole file at the given path into a byte array.
    /// </summary>
    private byte[] GetbinaryData(string file)
    {
        byte[] imgdatabyte;
        int len = file.Length;
        FileStream strm = new FileStream(file, FileMode.Open);
        BinaryReader rdr = new BinaryReader(strm);
        imgdatabyte = rdr.ReadBytes((Int32)strm.Length);
        strm.Close();
        return imgdatabyte;

    }
    /// <summary>
    /// Binds user groups into the multi-select list. The save loop starts at index 1, so the first
    /// item here is never sent as a selection.
    /// </summary>
    private void GetUserGroupDetails()
    {
        DataSet ds_1 = new DataSet();
        ds_1 = objEmployee.select_Usergroupdetails();
        if (ds_1 != null)
        {
            if (ds_1.Tables[0].Rows.Count > 0)
            {
                ddl_UserGroup.DataSource = ds_1;
                ddl_UserGroup.DataTextField = "groupName";
                ddl_UserGroup.DataValueField = "groupId";
                ddl_UserGroup.DataBind();
            }

            ds_1.Dispose();
        }
        foreach (ListItem listItem in ddl_UserGroup.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }

    /// <summary>
    /// Binds transport routes. The save handler converts the selected value to an integer unless
    /// the placeholder is selected.
    /// </summary>
    private void GetRouteDetails()
    {
        DataSet dsRoute = new DataSet();
        string strWhere = string.Empty;
        dsRoute = objRoute.SelectTransportationRouteDetails(strWhere);
        if (dsRoute != null)
        {
            if (dsRoute.Tables[0].Rows.Count > 0)
            {
                ddl_BusRouteNo.DataSource = dsRoute;
                ddl_BusRouteNo.DataTextField = "Route_Name";
                ddl_BusRouteNo.DataValueField = "Id";
                ddl_BusRouteNo.DataBind();
            }
            dsRoute.Dispose();
        }
        foreach (ListItem listItem in ddl_BusRouteNo.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }
                
    /// <summary>
    /// Binds countries. GetEmpDetailsbyID calls it before selecting the stored country.
    /// </summary>
    private void fillLookupddl()
    {
        DataSet ds_2 = new DataSet();
        ds_2 = objEmployee.SelectCountries();
        if (ds_2 != null)
        {
            if (ds_2.Tables[0].Rows.Count > 0)
            {
                ddl_Country.DataSource = ds_2;
                ddl_Country.DataTextField = "Title";
                ddl_Country.DataValueField = "ID";
                ddl_Country.DataBind();
            }
            ds_2.Dispose();
        }
        foreach (ListItem listItem in ddl_Country.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }

    /// <summary>
    /// Filters leave policies by the selected category, type and religion and by strGender, which
    /// is null on first load. The ids are converted with Convert.ToInt16, so an id above 32767
    /// throws OverflowException.
    /// </summary>
    private void fillLeavePolicyddl()
    {
        DataSet ds_leavepolicy = new DataSet();
        ds_leavepolicy = objLeaveEventData.SelectLeavePolicyDetailsBasedOnFilter(Convert.ToInt16(ddlEmpCatagory.SelectedItem.Value), Convert.ToInt16(ddlEmpType.SelectedItem.Value), strGender, Convert.ToInt16(ddlReligion.SelectedItem.Value));

        if (ds_leavepolicy != null)
        {
            if (ds_leavepolicy.Tables[0].Rows.Count > 0)
            {
                ddl_LeavePolicy.DataSource = ds_leavepolicy;
                ddl_LeavePolicy.DataTextField = "PolicyName";
                ddl_LeavePolicy.DataValueField = "Policy_Id";
                ddl_LeavePolicy.DataBind();
            }

            ds_leavepolicy.Dispose();
        }
        foreach (ListItem listItem in ddl_LeavePolicy.Items)
        {
            listItem.Attributes.Add("title", listItem.Text);
        }
    }

    /// <summary>
    /// Inserts one spouse row per '*'-separated "name,date" entry, converting the date with
    /// gstrDateFormat. For example, "X,d1*Y,d2" produces two inserts. An entry without a comma
    /// throws on the missing second part.
    /// </summary>
    private void SpouseData(int MaxID)
    {
        string strSpouse = hid_Spouse.Value;
        char[] charSeparatorsKey = new char[] { ',' };
        char[] charSeparatorsValue = new char[] { '*' };

        string[] strKeys = new string[0];
        string[] strValues = new string[0];

        if (strSpouse != "")
        {
            strValues = strSpouse.Split(charSeparatorsValue);
            for (int i = 0; i < strValues.Length; i++)
            {
                string fInfo = strValues[i];
                strKeys = fInfo.Split(charSeparatorsKey);

                objEmployee.InsertSpouseDetails(MaxID, strKeys[0], objCommon.DateConvertion(gstrDateFormat, strKeys[1]), EmployeeID);

            }

        }
    }



    /// <summary>
    /// Inserts one child row per '*'-separated "name,date" entry, the same way as SpouseData. MaxID
    /// is the id of the employee being saved.
    /// </summary>
    private void ChildrenData(int MaxID)
    {
        string strChildren = hid_Children.Value;
        char[] charSeparatorsKey = new char[] { ',' };
        char[] charSeparatorsValue = new char[] { '*' };

        string[] strKeys = new string[0];
        string[] strValues = new string[0];
        if (strChildren != "")
        {
            strValues = strChildren.Split(charSeparatorsValue);
            for (int i = 0; i < strValues.Length; i++)
            {
                string fInfo = strValues[i];
                strKeys = fInfo.Split(charSeparatorsKey);

                objEmployee.InsertChildrenDetails(MaxID, strKeys[0], objCommon.DateConvertion(gstrDateFormat, strKeys[1]), EmployeeID);

            }

        }


    }



    /// <summary>
    /// Replaces the employee's leave-policy ranges from hdf_Policy and rebuilds their year-closure
    /// balances. It first rejects overlapping ranges by clearing checkLeavePolicy and returning
    /// before anything is written. It then deletes the stored ranges, inserts each new range with
    /// its per-leave-type details from dt_EmpPolicy, and finally writes or removes year-closure
    /// rows.
    /// </summary>
    private void LeavePolicyData(int MaxID)
    {
        ///Year Closure Insertion
        bool blnCheckYear = false;
        string Ppolicy = hdf_Policy.Value;
        char[] charSeparatorsKey = new char[] { ',' };
        char[] charSeparatorsValue = new char[] { '*' };

        string[] strKeys = new string[0];
        string[] strValues = new string[0];
        // Holds the from and to text of up to ten ranges. An eleventh '*'-separated entry indexes
        // past these arrays and throws.
        String[] arrpolicy = new String[10];
        String[] arrpolicyname = new String[10];
        // The client can post the literal text "undefined", which is treated the same as an empty
        // value and removes the policy.
        if ((Ppolicy != "") && (Ppolicy != "undefined"))
        {
            strValues = Ppolicy.Split(charSeparatorsValue);

            for (int val1 = 0; val1 < strValues.Length; val1++)
            {

                String[] Ppolicy1 = strValues[val1].Split(charSeparatorsKey);
                if ((Ppolicy1[0] != "") && (Ppolicy1[1] != ""))
                {

                    arrpolicy[val1] = Ppolicy1[0];
                    arrpolicyname[val1] = Ppolicy1[1];
                }
            }

            // Each range must start and end strictly after both the start and end of the range
            // before it. With day numbers, a previous range 1–10 followed by 11–20 passes, while a
            // next range starting on day 10 fails.
            for (int i = 0; i < strValues.Length; i++)
            {
                string fInfo = strValues[i];
                strKeys = fInfo.Split(charSeparatorsKey);

                if (i > 0)
                {

                    DateTime f = Convert.ToDateTime(objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), arrpolicy[i - 1]));
                    DateTime t = Convert.ToDateTime(objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), arrpolicyname[i - 1]));

                    DateTime f1 = Convert.ToDateTime(objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), arrpolicy[i]));
                    DateTime t1 = Convert.ToDateTime(objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), arrpolicyname[i]));


                    if (((f1 > f) && (f1 > t) && (t1 > f) && (t1 > t)))
                    {
                    }
                    else
                    {
                        checkLeavePolicy = false;
                        return;
                    }
                }
            }
            // For every stored range row and every posted range, delete_EmployeeLeavePolicy is
            // called for this employee. When no range is stored, no delete runs.
            DataSet LpD = objEmployee.select_EmpLP(intEmpid);
            foreach (DataRow dr in LpD.Tables[0].Rows)
            {

                for (int i = 0; i < strValues.Length; i++)
                {
                    String st = strValues[i];

                    strKeys = st.Split(charSeparatorsKey);
                    objEmployee.delete_EmployeeLeavePolicy(intEmpid);


                }
            }
            // LPV counts the posted ranges from 1 and selects the matching LeavePolicyValue rows
            // from the Session policy table.
            int LPV = 1;
            for (int i = 0; i < strValues.Length; i++)
            {
                String st = strValues[i];

                strKeys = st.Split(charSeparatorsKey);

                String From = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), strKeys[0]);
                String To = objCommon.DateConvertion(Convert.ToString(Session["MDateFormat"]), strKeys[1]);




                objEmployee.InsertLeavePolicy(MaxID, Convert.ToInt32(strKeys[2]), From, To, EmployeeID);
                // Looks up the id of the range just inserted by its from and to dates and the
                // employee, so the detail rows can be attached to it.
                int maxID1 = objEmployee.select_MaxEmpLeavepolicyIDUpdated(From, To, MaxID);

                if (dt_EmpPolicy != null)
                {
                    DataRow[] drPolicy1 = dt_EmpPolicy.Select("LeavePolicyValue=" + Convert.ToInt32(LPV));
                    // With a single range, details and year closure are written here. With several
                    // ranges only the details are written here, and year closure is handled after
                    // the loop.
                    if (strValues.Length == 1)
                    {
                        if (dt_EmpPolicy.Rows.Count > 0)
                        {
                            if (maxID1 > 0)
                            {
                                for (int k = 0; k < drPolicy1.Length; k++)
                                {
                                    int polid = Convert.ToInt32(drPolicy1[k]["PolicyId"]);
                                    int LeaveType = Convert.ToInt32(drPolicy1[k]["LeaveTypeId"]);
                                    decimal MaxDays = Convert.ToDecimal(drPolicy1[k]["MaxDays"]);

                                    objEmployee.InsertEmpLeavePolicyDetails(MaxID, maxID1, polid, LeaveType, MaxDays, EmployeeID);


                                    // For each policy detail row, every leave type in the balances
                                    // table whose GetMaxDays value exceeds -1 gets a year-closure
                                    // row. The same leave types are reinserted on every pass of
                                    // this loop.
                                    DataTable dtLeaveStatus = GetMaxDaysWithoutLeavePolicy();
                                    if (dtLeaveStatus.Rows.Count > 0)
                                    {
                                        for (int p = 0; p < dtLeaveStatus.Rows.Count; p++)
                                        {
                                            if (GetMaxDays(Convert.ToInt32(dtLeaveStatus.Rows[p]["LeaveTypeId"])) > -1)
                                            {
                                                objEmployee.InsertYearclosure_Modify(intLevelID, MaxID, Convert.ToInt32(dtLeaveStatus.Rows[p]["LeaveTypeId"]), GetMaxDays(Convert.ToInt32(dtLeaveStatus.Rows[p]["LeaveTypeId"])), EmployeeID);
                                                blnCheckYear = true;
                                            }
                                        }
                                    }

                                    // A result of -1 or below means the leave type has no balance
                                    // entry, or its balance came out negative, so the policy's
                                    // MaxDays is used instead.
                                    if (GetMaxDays(LeaveType) <= -1)
                                    {
                                        objEmployee.InsertYearclosure_Modify(intLevelID, MaxID, LeaveType, MaxDays, EmployeeID);
                                        blnCheckYear = false;
                                    }
                                }
                            }
                        }
                        else
                        {

                            // Without policy detail rows, year closure is seeded from the entered
                            // balances alone: previous balance minus leave taken for each leave
                            // type.
                            DataTable dtLeaveStatus = GetMaxDaysWithoutLeavePolicy();

                            if (dtLeaveStatus.Rows.Count > 0)
                            {
                                for (int r = 0; r < dtLeaveStatus.Rows.Count; r++)
                                {
                                    int LeaveType = Convert.ToInt32(dtLeaveStatus.Rows[r]["LeaveTypeId"]);
                                    decimal MaxDays = Convert.ToDecimal(dtLeaveStatus.Rows[r]["MaxVal"]);

                                    objEmployee.InsertYearclosure(intLevelID, MaxID, LeaveType, MaxDays, EmployeeID);
                                    blnCheckYear = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (dt_EmpPolicy.Rows.Count > 0)
                        {
                            if (maxID1 > 0)
                            {
                                for (int k = 0; k < drPolicy1.Length; k++)
                                {
                                    int polid = Convert.ToInt32(drPolicy1[k]["PolicyId"]);
                                    int LeaveType = Convert.ToInt32(drPolicy1[k]["LeaveTypeId"]);
                                    decimal MaxDays = Convert.ToDecimal(drPolicy1[k]["MaxDays"]);

                                    objEmployee.InsertEmpLeavePolicyDetails(MaxID, maxID1, polid, LeaveType, MaxDays, EmployeeID);
                                }
                            }
                        }
                    }
                }

                LPV = LPV + 1;
            }

            // With several ranges, year closure is built from the stored detail rows. Leave types
            // with an entered balance use GetMaxDays, and the others use the stored No_Of_Days.
            DataSet dsYClosure = new DataSet();
            DataTable dtYclosure = new DataTable();
            dsYClosure = objEmployee.select_EmpLeavepolicyDetailsForUpdateYearClosure(MaxID);
            dtYclosure = dsYClosure.Tables[0];
            if (strValues.Length != 1)
            {
                if (dtYclosure != null && dtYclosure.Rows.Count != 0)
                {
                    foreach (DataRow dr in dtYclosure.Rows)
                    {
                        if (GetMaxDays(Convert.ToInt32(dr["LeaveType_Id"])) > -1)
                        {
                            objEmployee.InsertYearclosure_Modify(intLevelID, MaxID, Convert.ToInt32(dr["LeaveType_Id"]), GetMaxDays(Convert.ToInt32(dr["LeaveType_Id"])), EmployeeID);
                            blnCheckYear = true;
                        }
                        else
                        {
                            objEmployee.InsertYearclosure_Modify(intLevelID, MaxID, Convert.ToInt32(dr["LeaveType_Id"]), Convert.ToDecimal(dr["No_Of_Days"]), EmployeeID);
                            blnCheckYear = false;
                        }

                    }
                }
            }

            // blnCheckYear holds whatever the last year-closure write set. When it is false,
            // year-closure rows for every leave type listed in the stored details are removed, as
            // one comma-separated id list.
            if (!blnCheckYear)
            {
                string strLeaveTypes = string.Empty;

                foreach (DataRow dr in dtYclosure.Rows)
                {
                    if (strLeaveTypes == string.Empty)
                    {
                        strLeaveTypes = Convert.ToString(dr["LeaveType_Id"]);
                    }
                    else
                    {
                        strLeaveTypes = strLeaveTypes + "," + Convert.ToString(dr["LeaveType_Id"]);
                    }
                }
                objEmployee.DeleteYearClosureLeaveTypedetails(MaxID, strLeaveTypes, intYearSettingsId, EmployeeID);
            }

        }
        else
        {
            objEmployee.delete_EmployeeLeavePolicy(intEmpid);
        }

    }


    /// <summary>
    /// Sets every label, button and placeholder text from resources. It indexes Items[0] of several
    /// dropdowns and Items[1] and Items[2] of the vehicle-type list, so those items must exist in
    /// the markup.
    /// </summary>
    private void LoadStrings(CultureInfo ci)
    {
        lbl_EntranceName.Text = rm.GetString("lbl_Entrance", ci);
        lbl_HostelWorker.Text = rm.GetString("lbl_EmployeeMaster_HostelWorker", ci);

        lbl_AnniversaryDate.Text = rm.GetString("EmployeeMaster_AnniversaryDate", ci);
        lbl_BasicSalary.Text = rm.GetString("EmployeeMaster_BasicSalary", ci);

        lbl_BloodGroup.Text = rm.GetString("EmployeeMaster_BloodGroup", ci);
        lbl_CardNo.Text = rm.GetString("TerminalDataType_Card_No", ci);
        lbl_City.Text = rm.GetString("Masters_Generic_City", ci);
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
        // A label renders its text as HTML, so the appended <br> breaks the caption onto a second
        // line.
        lbl_EmployeeFirstName.Text = rm.GetString("email_EmployeeName", ci) + "<br>(in AD domain)";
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
        lbl_HeaderEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);

        lblEmployeeMaster.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster1.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblEmployeeMaster2.Text = rm.GetString("Masters_Employee_EmployeeMaster", ci);
        lblIndicateMandatoryFields.Text = rm.GetString("IndicatesMandatoryFields", ci);
        lblIsFlexibleTimings.Text = rm.GetString("FlexibleTimings", ci);
        rbtnFlexibleTimingsYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtnFlexibleTimingsNo.Text = rm.GetString("ShiftSetting_No", ci);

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
        chk_CompOffAndOT.Text = rm.GetString("lblOTCompOffApproval", ci);
        chk_OutdoorEmployee.Text = rm.GetString("EmployeeMaster_OutDoorEmployee", ci);
        chk_ReportsExcl.Text = rm.GetString("chk_EmployeeMaster_ExcludeFromReports", ci);

        rbtn_HostelYes.Text = rm.GetString("ShiftSetting_Yes", ci);
        rbtn_HostelNo.Text = rm.GetString("ShiftSetting_No", ci);

        // The two leading non-breaking spaces put a gap before each button caption.
        btn_Next1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Modify.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        btn_Next2.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Back1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Back2.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Next3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Next", ci);
        btn_Back3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Back", ci);
        btn_Cancel.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btn_Save.Text = rm.GetString("btn_Save", ci);
        btn_Cancel3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        btn_AddPolicy.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Add", ci);
        btn_View.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Calculate", ci);
        ImageButton3.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        ImageButton4.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);
        ButSave.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Save", ci);
        ImageButton1.Text = "&nbsp;&nbsp;" + rm.GetString("btn_Cancel", ci);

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
        lblEmpCategory.Text = rm.GetString("lblEmpCategory", ci);
        lblEmpType.Text = rm.GetString("lblEmpType", ci);
        lblEmpTypEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        lblEmpCatEffDate.Text = rm.GetString("EmployeeMaster_BasicSal_EffectiveDate", ci);
        Button1.Text = "&nbsp;&nbsp;" + rm.GetString("Caption_ViewQuota", ci);
        lblEffectiveDateLeve.Text = rm.GetString("Caption_EffectiveDateForLevel", ci);



        lblCustomField1.Text = rm.GetString("Employee_CustomField1",ci);
        lblCustomField2.Text = rm.GetString("Employee_CustomField2",ci);
        lblCustomField3.Text = rm.GetString("Employee_CustomField3",ci);
        lblCustomField4.Text = rm.GetString("Employee_CustomField4",ci);
        lblCustomField5.Text = rm.GetString("Employee_CustomField5",ci);

        lbl_Personal.Text = rm.GetString("Employee_personal", ci);
        lbl_Others.Text = rm.GetString("Employee_Others", ci);
        lbl_Official.Text = rm.GetString("Employee_official", ci);
        lbl_LeavePolicy.Text = rm.GetString("Employee_LeavePolicy", ci);
        lbl_Mandatory.Text = rm.GetString("IndicatesMandatoryFields", ci);

        lblIsActiveDate.Text = rm.GetString("lbl_InActiveDate", ci);
    }

    /// <summary>
    /// Checks the modify right for the user's group. With no matching row, Response.Redirect ends
    /// the request, so nothing after this call in Page_Load runs.
    /// </summary>
    private void UserRights()
    {
        ds_Checkuser = objCheckUser.checkRights(18, Convert.ToInt32(Session["userGroup_Id"]), "modifyPrv");

        if (ds_Checkuser.Tables[0].Rows.Count == 0)
        {
            Response.Redirect("MasterLandingPage.aspx");
        }
    }



    /// <summary>
    /// Builds the previous-year leave table: a header row, then one row per leave type with a label
    /// and two text boxes named txtPreviousYearBalance{id} and txtNoOffLeaveAvailed{id}. On first
    /// load the boxes are prefilled from the employee's stored values and the type list is kept in
    /// ViewState. On postback the same controls are rebuilt empty so the framework can refill them
    /// from the posted form.
    /// </summary>
    public void LoadLeaveTypes()
    {
        try
        {
            string Leavetype = rm.GetString("lbl_leavetype", ci);
            string Previousyearbalance = rm.GetString("Master_Employee_PreviousYearBalance", ci);
            string NooffLeavetaken = rm.GetString("Master_Employee_NoOffLeaveTaken", ci);
            string strNooffLeavetakooltip = rm.GetString("Master_Employee_NoOffLeaveTaken_ToolTip", ci);

            if (Page.IsPostBack == false)
            {
                dsLoadLeavetypes = objEmployee.FillLeaveTypesforEmployee(intEmpid, intYearSettingsId);
                // The first-load type list is stored in ViewState. GetMaxDays, ValidLeaveTypes and
                // UpdateLeaveTypeDetails iterate over it on later postbacks.
                ViewState["LeaveTypes"] = dsLoadLeavetypes.Tables[0];
                string strleavehistory = string.Empty;

                if (dsLoadLeavetypes.Tables[0].Rows.Count > 0)
                {
                    // The table is built only when the first row's leave type id is positive.
                    if (Convert.ToInt32(dsLoadLeavetypes.Tables[0].Rows[0]["Emp_LeaveType_Id"]) > 0)
                    {
                        tbLeaveType.CssClass = "table das-table1 TableWidth";
                        TableHeaderRow hr1 = new TableHeaderRow();
                        hr1.Attributes.Add("class", "row");

                        TableHeaderCell lefttype = new TableHeaderCell();
                        lefttype.Attributes.Add("class", "col-md-4 empheader");
                        lefttype.Text = Leavetype;
                        lefttype.Wrap = true;
                        hr1.Cells.Add(lefttype);

                        TableHeaderCell prevbalance = new TableHeaderCell();
                        prevbalance.Attributes.Add("class", "col-md-4 empheader");
                        prevbalance.Wrap = true;
                        prevbalance.Text = Previousyearbalance;
                        hr1.Cells.Add(prevbalance);

                        TableHeaderCell leavetaken = new TableHeaderCell();
                        leavetaken.Attributes.Add("class", "col-md-4 empheader");
                        leavetaken.Wrap = true;
                        leavetaken.Text = NooffLeavetaken;
                        hr1.Cells.Add(leavetaken);

                        // The header becomes row 0, so data rows start at index 1.
                        tbLeaveType.Rows.Add(hr1);

                        if (Session["Demo"] != null && Convert.ToString(Session["Demo"]) != "Express")
                        {
                            phLeaveTypes.Controls.Add(tbLeaveType);

                        }

                        int row = 1;
                        foreach (DataRow dr in dsLoadLeavetypes.Tables[0].Rows)
                        {

                            TableRow tr = new TableRow();
                            tr.Attributes.Add("class", "row form-group");
                            TableCell tcleavetype = new TableCell();
                            tcleavetype.Attributes.Add("class", "col-md-4");
                            Label lblleavetype = new Label();

                            lblleavetype.ID = Convert.ToString(dr["Emp_LeaveType_Id"]);
                            lblleavetype.Text = Convert.ToString(dr["LeaveType"]);
                            tcleavetype.Controls.Add(lblleavetype);
                            tr.Cells.Add(tcleavetype);

                            TableCell tcprevyearbalance = new TableCell();
                            tcprevyearbalance.Attributes.Add("class", "col-md-4");
                            TextBox txtprevbalance = new TextBox();
                            // These IDs are the lookup keys used by the readers below and must
                            // match in both branches.
                            txtprevbalance.ID = "txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                            txtprevbalance.Text = Convert.ToString(dr["PreviousYearBalance"]);

                            txtprevbalance.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                            txtprevbalance.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                            txtprevbalance.Attributes.Add("onpaste", "return false;");
                            txtprevbalance.Attributes.Add("oncopy", "return false;");
                            txtprevbalance.Attributes.Add("ondrop", "return false;");
                            txtprevbalance.Attributes.Add("class", "form-control");
                            // Four characters allow values such as "12.5". Client handlers limit
                            // keys to digits and a dot and block paste, copy and drop.
                            txtprevbalance.MaxLength = 4;
                            tcprevyearbalance.Controls.Add(txtprevbalance);
                            tr.Cells.Add(tcprevyearbalance);

                            TableCell tcavailedleave = new TableCell();
                            tcavailedleave.Attributes.Add("class", "col-md-4");
                            TextBox txtavailedleave = new TextBox();
                            txtavailedleave.ID = "txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                            txtavailedleave.Text = Convert.ToString(dr["NoOffLeaveAvailed"]);

                            txtavailedleave.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                            txtavailedleave.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                            txtavailedleave.Attributes.Add("onpaste", "return false;");
                            txtavailedleave.Attributes.Add("oncopy", "return false;");
                            txtavailedleave.Attributes.Add("ondrop", "return false;");

                            txtavailedleave.Attributes.Add("class", "form-control");
                            txtavailedleave.MaxLength = 4;
                            txtavailedleave.ToolTip = strNooffLeavetakooltip;
                            tcavailedleave.Controls.Add(txtavailedleave);
                            tr.Cells.Add(tcavailedleave);

                            tbLeaveType.Rows.Add(tr);
                            row = row + 1;
                        }
                    }
                }
            }
            else
            {
                // On postback the rows are rebuilt with identical IDs and no text. Posted values
                // are applied to dynamically added controls only when they are recreated with the
                // same IDs on each request.
                if (Page.IsPostBack == true)
                {
                    dsLoadLeavetypes = objEmployee.LoadLeaveType(intYearSettingsId);
                    if (dsLoadLeavetypes.Tables.Count > 0)
                    {
                        if (dsLoadLeavetypes.Tables[0].Rows.Count > 0)
                        {
                            if (Convert.ToInt32(dsLoadLeavetypes.Tables[0].Rows[0]["Emp_LeaveType_Id"]) > 0)
                            {
                                tbLeaveType.CssClass = "table das-table1 TableWidth";
                                TableHeaderRow trheader = new TableHeaderRow();
                                trheader.Attributes.Add("class", "row");

                                TableHeaderCell lefttype = new TableHeaderCell();
                                lefttype.Attributes.Add("class", "col-md-4 empheader");

                                lefttype.Wrap = true;
                                lefttype.Text = Leavetype;
                                lefttype.Wrap = true;
                                trheader.Cells.Add(lefttype);

                                TableHeaderCell prevbalance = new TableHeaderCell();
                                prevbalance.Wrap = true;
                                prevbalance.Attributes.Add("class", "col-md-4 empheader");
                                prevbalance.Text = Previousyearbalance;
                                trheader.Cells.Add(prevbalance);

                                TableHeaderCell leavetaken = new TableHeaderCell();
                                leavetaken.Attributes.Add("class", "col-md-4 empheader");
                                leavetaken.Text = NooffLeavetaken;
                                leavetaken.Wrap = true;
                                trheader.Cells.Add(leavetaken);

                                tbLeaveType.Rows.Add(trheader);

                                phLeaveTypes.Controls.Add(tbLeaveType);
                                int row = 1;
                                foreach (DataRow dr in dsLoadLeavetypes.Tables[0].Rows)
                                {

                                    TableRow tr = new TableRow();
                                    tr.Attributes.Add("class", "row form-group");
                                    TableCell tcleavetype = new TableCell();
                                    tcleavetype.Attributes.Add("class", "col-md-4");
                                    Label lblleavetype = new Label();

                                    lblleavetype.ID = Convert.ToString(dr["Emp_LeaveType_Id"]);
                                    lblleavetype.Text = Convert.ToString(dr["LeaveType"]);
                                    tcleavetype.Controls.Add(lblleavetype);
                                    tr.Cells.Add(tcleavetype);

                                    TableCell tcprevyearbalance = new TableCell();
                                    tcprevyearbalance.Attributes.Add("class", "col-md-4");
                                    TextBox txtprevbalance = new TextBox();
                                    txtprevbalance.ID = "txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);

                                    txtprevbalance.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                                    txtprevbalance.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                                    txtprevbalance.Attributes.Add("onpaste", "return false;");
                                    txtprevbalance.Attributes.Add("oncopy", "return false;");
                                    txtprevbalance.Attributes.Add("ondrop", "return false;");

                                    txtprevbalance.Attributes.Add("class", "form-control");
                                    txtprevbalance.MaxLength = 4;
                                    tcprevyearbalance.Controls.Add(txtprevbalance);
                                    tr.Cells.Add(tcprevyearbalance);

                                    TableCell tcavailedleave = new TableCell();
                                    tcavailedleave.Attributes.Add("class", "col-md-4");
                                    TextBox txtavailedleave = new TextBox();
                                    txtavailedleave.ID = "txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                                    txtavailedleave.Attributes.Add("onkeypress", "return number_dot_Without_Dollar(event,this);");
                                    txtavailedleave.Attributes.Add("onchange", "return onChangeHalfDay(this);");
                                    txtavailedleave.Attributes.Add("onpaste", "return false;");
                                    txtavailedleave.Attributes.Add("oncopy", "return false;");
                                    txtavailedleave.Attributes.Add("ondrop", "return false;");
                                    txtavailedleave.Attributes.Add("class", "form-control");
                                    txtavailedleave.MaxLength = 4;
                                    txtavailedleave.ToolTip = strNooffLeavetakooltip;
                                    tcavailedleave.Controls.Add(txtavailedleave);
                                    tr.Cells.Add(tcavailedleave);

                                    tbLeaveType.Rows.Add(tr);
                                    row = row + 1;
                                }
                            }
                        }
                    }
                }
            }

        }
        catch (Exception ex)
        {
            // Any failure while building the table is passed to Message.
            Message(ex.Message);
        }
        finally
        {
        }
    }
    /// <summary>
    /// Returns each stored leave type with previous balance minus leave taken, read from the
    /// dynamic table. For example, a balance of 3 with 1 taken gives 2. Blank boxes count as 0. The
    /// result is empty when there is no ViewState list or no table.
    /// </summary>
    public DataTable GetMaxDaysWithoutLeavePolicy()
    {
        decimal maxdays = 0;
        DataTable dtLeaveStatus = new DataTable();
        dtLeaveStatus.Columns.Add("LeaveTypeId");
        dtLeaveStatus.Columns.Add("MaxVal");

        if (ViewState["LeaveTypes"] != null)
        {
            if (tbLeaveType.Rows.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = (DataTable)ViewState["LeaveTypes"];
                TextBox txtprevbalance = new TextBox();
                TextBox txtavailedleave = new TextBox();
                if (dt.Rows.Count > 0)
                {
                    int cnt1 = dt.Rows.Count;

                    decimal cnt = 0;
                    decimal cnt2 = 0;

                    int row2 = 1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        cnt = 0;
                        cnt2 = 0;

                        // row2 stays 1 for every leave type, so every lookup starts from the first
                        // data row.
                        txtprevbalance = (TextBox)tbLeaveType.Rows[row2].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));
                        txtavailedleave = (TextBox)tbLeaveType.Rows[row2].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));

                        if (txtprevbalance.Text.Trim() != string.Empty)
                            cnt = Convert.ToDecimal(txtprevbalance.Text.Trim());

                        if (txtavailedleave.Text.Trim() != string.Empty)
                            cnt2 = Convert.ToDecimal(txtavailedleave.Text.Trim());

                        maxdays = Convert.ToDecimal((cnt - cnt2));

                        DataRow objDR = dtLeaveStatus.NewRow();
                        objDR["LeaveTypeId"] = Convert.ToInt32(dr["Emp_LeaveType_Id"]);
                        objDR["MaxVal"] = maxdays;
                        dtLeaveStatus.Rows.Add(objDR);

                    }
                }
            }
        }
        return dtLeaveStatus;
    }
    /// <summary>
    /// Returns previous balance minus leave taken plus the sum of the MaxDays values in
    /// Session["Emp_Policy"] for the given leave type. It returns -1 when there is no ViewState
    /// list, no table, or no matching type. For example, a balance of 4, 1 taken and policy days of
    /// 12 give 15, while no balance, 2 taken and no policy give -2.
    /// </summary>
    public decimal GetMaxDays(int LeaveTypeId)
    {
        decimal maxval = -1;
        decimal maxdays = -1;

        if (ViewState["LeaveTypes"] != null)
        {
            if (tbLeaveType.Rows.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = (DataTable)ViewState["LeaveTypes"];
                TextBox txtprevbalance = new TextBox();
                TextBox txtavailedleave = new TextBox();
                if (dt.Rows.Count > 0)
                {
                    int cnt1 = dt.Rows.Count;

                    decimal cnt = 0;
                    decimal cnt2 = 0;

                    int row2 = 1;

                    // The leave type is matched as text against Emp_LeaveType_Id in the stored
                    // list.
                    DataRow[] dtLeaveTytpe = dt.Select("Emp_LeaveType_Id='" + LeaveTypeId + "'");
                    foreach (DataRow dr in dtLeaveTytpe)
                    {
                        cnt = 0;
                        cnt2 = 0;

                        txtprevbalance = (TextBox)tbLeaveType.Rows[row2].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));
                        txtavailedleave = (TextBox)tbLeaveType.Rows[row2].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));

                        if (txtprevbalance.Text.Trim() != string.Empty)
                            cnt = Convert.ToDecimal(txtprevbalance.Text.Trim());

                        if (txtavailedleave.Text.Trim() != string.Empty)
                            cnt2 = Convert.ToDecimal(txtavailedleave.Text.Trim());

                        maxdays = Convert.ToDecimal((cnt - cnt2));

                        if (Session["Emp_Policy"] != null)
                        {
                            DataTable dtEmpPolicy = (DataTable)Session["Emp_Policy"];

                            DataRow[] drPolicy = dtEmpPolicy.Select("LeaveTypeId=" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));

                            for (int j = 0; j < drPolicy.Length; j++)
                            {
                                if (Convert.ToString(drPolicy[j]["MaxDays"]) != string.Empty)
                                {
                                    maxdays = maxdays + (Convert.ToDecimal(drPolicy[j]["MaxDays"]));
                                }
                            }
                        }

                    }
                }
            }
        }

        maxval = maxdays;
        return maxval;
    }

    /// <summary>
    /// Returns false as soon as leave taken for any type exceeds its opening balance. The opening
    /// balance is the positive previous balance plus the policy days for that type, counted only
    /// when hdf_Policy holds ranges. It also sets Session["PreviousYearCount"] to "1" when any
    /// positive previous balance is entered, which btn_Modify_Click reads next.
    /// </summary>
    public bool ValidLeaveTypes()
    {

        Session["PreviousYearCount"] = "0";
        bool blnValid = true;
        if (ViewState["LeaveTypes"] != null)
        {
            if (tbLeaveType.Rows.Count > 0)
            {
                DataTable dt = new DataTable();
                dt = (DataTable)ViewState["LeaveTypes"];
                TextBox txtprevbalance = new TextBox();
                TextBox txtavailedleave = new TextBox();
                if (dt.Rows.Count > 0)
                {
                    int cnt1 = dt.Rows.Count;

                    decimal cnt = 0;
                    decimal cnt2 = 0;

                    int row2 = 1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        cnt = 0;
                        cnt2 = 0;

                        txtprevbalance = (TextBox)tbLeaveType.Rows[row2].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));
                        txtavailedleave = (TextBox)tbLeaveType.Rows[row2].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));


                        if (txtprevbalance.Text.Trim() != string.Empty)
                        {
                            // A zero or negative previous balance counts as 0 and does not set the
                            // previous-year flag.
                            if (Convert.ToDecimal(txtprevbalance.Text) > 0)
                            {
                                cnt = Convert.ToDecimal(txtprevbalance.Text.Trim());
                                Session["PreviousYearCount"] = "1";
                            }
                        }

                        if (txtavailedleave.Text.Trim() != string.Empty)
                            cnt2 = Convert.ToDecimal(txtavailedleave.Text.Trim());

                        decimal maxvaul = Convert.ToDecimal(cnt);

                        string Ppolicy = hdf_Policy.Value;

                        if ((Session["Emp_Policy"] != null) && (Ppolicy != "") && (Ppolicy != "undefined"))
                        {
                            DataTable dtEmpPolicy = (DataTable)Session["Emp_Policy"];

                            DataRow[] drPolicy = dtEmpPolicy.Select("LeaveTypeId=" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));

                            for (int j = 0; j < drPolicy.Length; j++)
                            {
                                if (Convert.ToString(drPolicy[j]["MaxDays"]) != string.Empty)
                                {
                                    maxvaul = maxvaul + (Convert.ToDecimal(drPolicy[j]["MaxDays"]));
                                }
                            }
                        }
                        // After the loop Session["MaxVal"] holds the value of the last leave type
                        // checked.
                        Session["MaxVal"] = maxvaul;
                        // For example, a balance of 5 with policy days of 10 allows up to 15
                        // taken, so 16 taken returns false.
                        if (cnt2 > maxvaul)
                        {
                            //Already leave taken is more than the current opening balance
                            return false;
                        }
                        else
                        {
                            blnValid = true;
                        }

                    }
                }
            }
        }
        return blnValid;
    }

    /// <summary>
    /// Returns the localized message when the joining date falls after the end of the previous
    /// year, found by moving Session["YearSettingToDate"] back one year, and an empty string
    /// otherwise. If the year setting ends on a given day of year N, a joining date one day after
    /// that day in year N-1 produces the message. When either session date is absent, or the
    /// joining date is empty, nothing is returned.
    /// </summary>
    public string ValidateDOJPreviousYearBalance(string strDoj)
    {
        string strMessage = "";
        string DOJGreaterPrevious = rm.GetString("Employee_Master_Alert_DOJGreaterPrevious", ci);
        if (strDoj != "")
        {
            // The converted joining date is parsed with the current culture.
            DateTime dtDOj = Convert.ToDateTime(strDoj);
            if (Session["YearSettingFromDate"] != null && Session["YearSettingToDate"] != null)
            {

                DateTime YSettingFromDate = DateTime.Parse(Convert.ToString(Session["YearSettingFromDate"]));

                DateTime YSettingToDate = DateTime.Parse(Convert.ToString(Session["YearSettingToDate"]));


                DateTime YSettingPreviousEndDate = YSettingToDate.AddYears(-1);

                if (dtDOj > YSettingPreviousEndDate)
                {
                    strMessage = DOJGreaterPrevious;
                }
                else
                {
                    strMessage = "";
                }
            }
        }
        return strMessage;
    }

    /// <summary>
    /// Writes the entered previous balance and leave taken for each stored leave type in the active
    /// year. When there is no ViewState list, which is always the case where LoadLeaveTypes does
    /// not run, the employee's leave-type rows for the year are deleted instead.
    /// </summary>
    public void UpdateLeaveTypeDetails(int EmployeeId)
    {
        try
        {
            if (ViewState["LeaveTypes"] != null)
            {
                DataTable dt = new DataTable();
                dt = (DataTable)ViewState["LeaveTypes"];

                TextBox txtprevbalance = new TextBox();
                TextBox txtavailedleave = new TextBox();
                if (dt.Rows.Count > 0)
                {
                    int noofrows = dt.Rows.Count;

                    int cnt = 1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (tbLeaveType.Rows.Count > 0)
                        {
                            // Table row cnt is paired with the cnt-th stored leave type, starting
                            // after the header row.
                            txtprevbalance = (TextBox)tbLeaveType.Rows[cnt].FindControl("txtPreviousYearBalance" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));
                            txtavailedleave = (TextBox)tbLeaveType.Rows[cnt].FindControl("txtNoOffLeaveAvailed" + Convert.ToInt32(dr["Emp_LeaveType_Id"]));

                            // Blank boxes are written back as "0", both on the form and to the
                            // database.
                            if (txtprevbalance.Text == string.Empty)
                            {
                                txtprevbalance.Text = "0";
                            }
                            if (txtavailedleave.Text == string.Empty)
                            {
                                txtavailedleave.Text = "0";
                            }
                            objEmployee.InsertLeavetypeDetails(EmployeeId, Convert.ToInt32(dr["Emp_LeaveType_Id"]), Convert.ToDecimal(txtprevbalance.Text), Convert.ToDecimal(txtavailedleave.Text), intYearSettingsId);
                            cnt++;
                        }
                    }

                }
            }
            else
            {
                objEmployee.DeleteLeaveType(EmployeeId, intYearSettingsId);
            }
        }
        catch (Exception ex)
        {
            // Failures are passed to Message, and the save in btn_Modify_Click goes on.
            Message(ex.Message);
        }
        finally
        {
        }
    }

    /// <summary>
    /// Binds entrances by reader id and then inserts a "-Select-" item with value "0" at index 0,
    /// whether or not any rows came back.
    /// </summary>
    private void fillEntrance()
    {
        DataSet ds_21 = new DataSet();
        ds_21 = objEmployee.LoadInEntrance();
        if (ds_21 != null && ds_21.Tables.Count > 0 && ds_21.Tables[0].Rows.Count > 0)
        {
            ddl_EntranceName.DataSource = ds_21;
            ddl_EntranceName.DataTextField = "Entrance_Name";
            ddl_EntranceName.DataValueField = "Terminal_ReaderID";
            ddl_EntranceName.DataBind();

        }
        ddl_EntranceName.Items.Insert(0, new ListItem("-Select-", "0"));
        ds_21.Dispose();
    
    }
}
