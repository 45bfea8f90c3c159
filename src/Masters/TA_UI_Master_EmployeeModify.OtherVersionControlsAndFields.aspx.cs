/*
 * Declares, for one part of the employee modify page class, the server controls and the
 * per-request state that the page code works with. The controls fall into four sections: personal,
 * official, leave policy and others. Each section opens with its own row of four tab buttons,
 * where the one whose name ends in _main matches that section. Each section is closed by an
 * HtmlGenericControl container. The member fields hold data-access objects, DataSets, a DataTable,
 * image bytes and integer counters, and all of them start fresh on every request because Web Forms
 * builds a new page instance each time. Typed Profile and ApplicationInstance wrappers read the
 * current HttpContext, and the IRequiresSessionState marker gives the page read/write session
 * state.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Resources;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
public partial class Masters_TA_UI_Master_EmployeeModify : Base.BasePage, System.Web.SessionState.IRequiresSessionState
{
    #region Controls
    /// <summary>
    /// The ASP.NET page framework fills in protected fields whose names match control IDs in the
    /// page markup before page events run. Renaming a field here needs the same change to the
    /// control ID, or the field stays null.
    /// </summary>
    protected HiddenField hidEmpDesg;
    protected Label lbl_HeaderEmployeeMaster;
    protected SiteMapPath site;
    protected HiddenField Hidden1;
    protected HiddenField hidPreviousYear;
    protected HiddenField hdf_EmpID;
    protected HiddenField hdf_RowsMod;
    protected Label lbl_Personal;
    protected Label lbl_Official;
    protected Label lbl_LeavePolicy;
    protected Label lbl_Others;
    protected Label lbl_Mandatory;
    protected Label lblMandat;
    /// <summary>
    /// This is the personal section's tab row. The same four-button pattern repeats at the start of
    /// each section, with a different button carrying the _main suffix.
    /// </summary>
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
    /// <summary>
    /// Container for the personal section; the official section's controls follow.
    /// </summary>
    protected HtmlGenericControl PH_Personal;
    protected Label lblEmployeeMaster;
    protected Button btn_Personal_blur;
    protected Button btn_Official_main;
    protected Button btn_LeavePolicy_blur1;
    protected Button btn_Others_blur1;
    protected Label lblIndicateMandatoryFields;
    /// <summary>
    /// Typed as the concrete user control class, so its public members can be reached without a
    /// cast.
    /// </summary>
    protected UserControls_TA_uc_OrgLevel_Filter_Modify uc_orglevel;
    protected Label lbl_DateofJoining;
    protected TextBox txt_doj;
    protected Label lblEffectiveDateLeve;
    protected TextBox txteffDateLevel;
    protected Label lbl_EmployeeID;
    protected TextBox txt_EmpID;
    protected HiddenField hdnNumericExists;
    protected Label lbl_UserGroup;
    /// <summary>
    /// This is a ListBox despite the ddl prefix, so code reading it must use ListBox members. A
    /// ListBox can return several selected items when its SelectionMode is Multiple.
    /// </summary>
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
    protected Label lblPenaltyCat;
    protected RadioButton rbtnDisruptive;
    protected RadioButton rbtnNonDisruptive;
    protected HtmlGenericControl divPenalty;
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
    protected Label lblMobileClock;
    protected RadioButton rbtnMobileClockYes;
    protected RadioButton rbtnMobileClockNo;
    protected HtmlGenericControl div6;
    protected Label lblSMSEnableDisable;
    protected HtmlGenericControl div7;
    protected RadioButton rbtnSMSEnable;
    protected RadioButton rbtnSMSDisable;
    protected HtmlGenericControl div8;
    protected HtmlGenericControl DivMobileSMS;
    protected Label lbl_EmployeeStatus;
    protected RadioButton rbtn_Active;
    protected RadioButton rbtn_Inactive;
    /// <summary>
    /// HtmlInputImage is an HTML server control, not the WebControls Image used for the photo
    /// below.
    /// </summary>
    protected HtmlInputImage Image1;
    protected HtmlGenericControl dvDatePicker;
    protected Label lblIsActiveDate;
    protected TextBox txtInActive;
    protected CheckBox chk_EligibleESI;
    protected CheckBox chk_EligiblePF;
    protected CheckBox chk_OutdoorEmployee;
    protected Label lbl_Photo;
    /// <summary>
    /// Fully qualified because System.Drawing is also imported and declares its own Image type, so
    /// a bare Image here would be ambiguous.
    /// </summary>
    protected System.Web.UI.WebControls.Image img_Photo;
    protected FileUpload fup_Photo;
    protected Button btn_Modify;
    protected LinkButton btn_Back1;
    protected LinkButton btn_Cancel;
    protected LinkButton btn_Next2;
    protected HiddenField hdf_orgLevel;
    protected HiddenField hdf_Levelalert;
    protected ValidationSummary ValidationSummary3;
    /// <summary>
    /// Container for the official section; the leave policy section's controls follow.
    /// </summary>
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
    protected HiddenField hdf_PolicyID;
    protected HiddenField hdf_PolicyName;
    protected HiddenField hdf_Policy;
    protected HiddenField hdf_PolVal;
    protected HiddenField hidLeaveFlag;
    protected ObjectDataSource previousYearLeaveDetailObjectDataSource;
    /// <summary>
    /// Container for the leave policy section; the others section's controls follow.
    /// </summary>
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
    /// This is an HtmlInputText rather than a TextBox, so its content is read and set through
    /// Value, not Text. The same applies to txt_ChildrenNo.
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
    /// A PlaceHolder renders no markup of its own, only whatever child controls are placed inside
    /// it.
    /// </summary>
    protected PlaceHolder phLeaveTypes;
    protected HiddenField hdfPass;
    protected LinkButton btn_Back3;
    protected LinkButton btn_Cancel3;
    protected Button btn_Save;
    protected ValidationSummary ValidationSummary4;
    /// <summary>
    /// Hidden field values go to the browser and come back on postback, so their contents can
    /// differ from what the server last wrote.
    /// </summary>
    protected HiddenField hid_Children;
    protected HiddenField hid_Spouse;
    /// <summary>
    /// Container for the others section, the last of the four.
    /// </summary>
    protected HtmlGenericControl PH_Others;
    #endregion

    #region MemberVariables
    /// <summary>
    /// These reference fields start as null. Each must be assigned within the request before use,
    /// or member access throws a NullReferenceException.
    /// </summary>
    private ResourceManager rm;
    private CultureInfo ci;
    private LeaveEventData objleaveeventdata;
    private EmployeeEventData objempeventdata;
    private cls_Common objcommon;
    private LeaveEventData objLEvent;
    private cls_Master_Transportation objbus;
    private YearSettingsEventData objyseventdata;
    private Cls_CheckUser objCheck;
    private DataSet Ds_basefun;
    private YearClosureEventdata objyrclseventdata;
    /// <summary>
    /// rowcnt and the integer counters below start at zero on every request. Any total that must
    /// survive a postback has to be kept in ViewState, Session or a hidden field rather than in
    /// these fields.
    /// </summary>
    private int rowcnt = 0;
    /// <summary>
    /// A new, empty Table is created with each page instance. A web control like this only renders
    /// once it is added to some control's Controls collection.
    /// </summary>
    private Table tblpreyrleave = new Table();
    /// <summary>
    /// An empty DataSet with no tables until something fills it; ds below starts the same way.
    /// </summary>
    private DataSet dsImage = new DataSet();
    /// <summary>
    /// Starts as an empty string rather than null, so string operations on it need no null check.
    /// </summary>
    string empname = "";
    int t = 0;
    int totlevsanc = 0;
    int totlevavailed = 0;
    int totlevbal = 0;
    int totforfeit = 0;
    int t1 = 0;
    int totAdj = 0;
    int totReimb = 0;
    /// <summary>
    /// intEmployee, intEmployeePageNo and intEmployeeIndex also reset to zero on each request, like
    /// the counters above.
    /// </summary>
    int intEmployee = 0;
    int intEmployeePageNo = 0;
    int intEmployeeIndex = 0;
    DataSet ds = new DataSet();
    /// <summary>
    /// Starts as string.Empty; checks for a missing value should use string.IsNullOrEmpty rather
    /// than a null test alone.
    /// </summary>
    string strEmpId = string.Empty;
    string sEmployeeLookupName = string.Empty;
    /// <summary>
    /// imageBytes and dtEmployee are null until assigned, so code using them must check for null
    /// first.
    /// </summary>
    byte[] imageBytes;
    DataTable dtEmployee;
    /// <summary>
    /// val1 and val2 default to false on every new page instance.
    /// </summary>
    bool val1;
    bool val2;
    /// <summary>
    /// A direct cast, so if Context.Profile is any other profile type this throws an
    /// InvalidCastException rather than returning null.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }
    /// <summary>
    /// ASP.global_asax is the class ASP.NET compiles from Global.asax. The direct cast throws an
    /// InvalidCastException if the running application instance is of another type.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion
}
