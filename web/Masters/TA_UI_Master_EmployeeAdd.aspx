<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EmployeeAdd" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script><script type="text/javascript" src="../js/Employee.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderEmployeeMaster" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hdf_controlID" runat="server" />
  <asp:HiddenField ID="hdf_PolVal" runat="server" />
  <asp:HiddenField ID="hdf_Policy" runat="server" ClientIDMode="Static" />
  <asp:HiddenField ID="hid_Children" runat="server" />
  <asp:HiddenField ID="hid_Spouse" runat="server" />
  <asp:Label ID="lbl_Personal" runat="server" /> <asp:Label ID="lbl_Official" runat="server" /> <asp:Label ID="lbl_LeavePolicy" runat="server" /> <asp:Label ID="lbl_Others" runat="server" />
  <asp:Label ID="lbl_Mandatory" runat="server" />
  <div id="PH_Personal">
    <asp:Button ID="btn_Personal_main" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lbl_EmployeeMaster" runat="server" /></h4>
    <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
    <p><asp:Label ID="lbl_EmployeeFirstName" runat="server" /> * <asp:TextBox ID="txt_EmpFirstName" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_MiddleName" runat="server" /> <asp:TextBox ID="txt_MName" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_LastName" runat="server" /> <asp:TextBox ID="txt_LName" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_FathersName" runat="server" /> <asp:TextBox ID="txt_FatherName" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_MothersName" runat="server" /> <asp:TextBox ID="txt_MotherName" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_BloodGroup" runat="server" /> <asp:TextBox ID="txt_BloodGroup" runat="server" MaxLength="20" /></p>
    <p><asp:Label ID="lbl_DateofBirth" runat="server" /> <asp:TextBox ID="txt_dob" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_DateofBirthAsPerRec" runat="server" /> <asp:TextBox ID="txt_Recdob" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_EmailID" runat="server" /> <asp:TextBox ID="txt_EmailID" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lbl_PersonalMailID" runat="server" /> <asp:TextBox ID="txt_PersonalMailID" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lbl_ContactAddress" runat="server" /> <asp:TextBox ID="txt_ContactAddress" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="lbl_PermanentAddress" runat="server" /> <asp:TextBox ID="txt_PermanentAddress" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="lbl_Country" runat="server" />
      <asp:DropDownList ID="ddl_Country" runat="server" AppendDataBoundItems="true" onchange="FillLookup(1, this.value, 'ddl_State')"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lbl_State" runat="server" />
      <asp:DropDownList ID="ddl_State" runat="server" ClientIDMode="Static" onchange="FillLookup(2, this.value, 'ddl_City')"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lbl_City" runat="server" />
      <asp:DropDownList ID="ddl_City" runat="server" ClientIDMode="Static" onchange="EmpCity(this.value)"><asp:ListItem Value="0" /></asp:DropDownList></p>
    <p><asp:Label ID="lbl_District" runat="server" /> <asp:TextBox ID="txt_District" runat="server" MaxLength="100" /></p>
    <p><asp:Label ID="lbl_PhoneNumber" runat="server" /> <asp:TextBox ID="txt_PhoneNo" runat="server" MaxLength="30" />
      <asp:Label ID="lbl_MobileNumber" runat="server" /> <asp:TextBox ID="txt_MobileNo" runat="server" MaxLength="30" /></p>
    <p><asp:Label ID="lbl_Gender" runat="server" /> <asp:RadioButton ID="rbtn_Male" runat="server" GroupName="Gender" Checked="true" /><asp:RadioButton ID="rbtn_Female" runat="server" GroupName="Gender" /></p>
    <p><asp:Label ID="lbl_Maritalstatus" runat="server" /> <asp:RadioButton ID="rbtn_Single" runat="server" GroupName="Marital" Checked="true" /><asp:RadioButton ID="rbtn_Married" runat="server" GroupName="Marital" /></p>
    <p><asp:Label ID="lbl_Nationality" runat="server" /> <asp:TextBox ID="txt_Nationality" runat="server" MaxLength="100" />
      <asp:Label ID="lbl_Religion" runat="server" /> <asp:DropDownList ID="ddlReligion" runat="server" /></p>
    <asp:LinkButton ID="btn_Next" runat="server" OnClientClick="return ShowTab(1);" /> <asp:LinkButton ID="btn_Cancel1" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </div>
  <div id="PH_Official">
    <asp:Button ID="btn_Personal_blur" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_main" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur1" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur1" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lblEmployeeMaster1" runat="server" /></h4>
    <asp:Label ID="lbl_IndicateMandatoryFields" runat="server" />
    <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
    <p><asp:Label ID="lblEffectiveDateLeve" runat="server" /> <asp:TextBox ID="txteffDateLevel" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_DateofJoining" runat="server" /> * <asp:TextBox ID="txt_doj" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_EmployeeID" runat="server" /> * <asp:TextBox ID="txt_EmpID" runat="server" MaxLength="15" onchange="EmpCodeCheck(this, 0)" /></p>
    <p><asp:Label ID="lbl_UserGroup" runat="server" />
      <asp:ListBox ID="ddl_UserGroup" runat="server" SelectionMode="Multiple" AppendDataBoundItems="true"><asp:ListItem Value="0" Text="-" /></asp:ListBox></p>
    <p><asp:Label ID="lbl_Designation" runat="server" /> *
      <asp:DropDownList ID="ddl_Designation" runat="server" AppendDataBoundItems="true" onchange="EmpDesignation(this.value)"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblDesigEffectiveDate" runat="server" /> <asp:TextBox ID="txt_DesigEffDate" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_BasicSalary" runat="server" /> <asp:TextBox ID="txt_BasicSalary" runat="server" MaxLength="12" />
      <asp:Label ID="lblBasicSalEffectiveDate" runat="server" /> <asp:TextBox ID="txtBasicSalEffDate" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" /> * <asp:DropDownList ID="ddlEmpCatagory" runat="server"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpCatEffDate" runat="server" /> <asp:TextBox ID="txtEmpCatEffDate" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lblEmpType" runat="server" /> * <asp:DropDownList ID="ddlEmpType" runat="server"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Label ID="lblEmpTypEffDate" runat="server" /> <asp:TextBox ID="txtEmpTypEffDate" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_ReportingTo" runat="server" />
      <asp:DropDownList ID="ddl_ReportingTo" runat="server" ClientIDMode="Static" AppendDataBoundItems="true" onchange="EmpAuthority(this.value, 2)"><asp:ListItem Value="-Select-" /></asp:DropDownList>
      <asp:Label ID="lbl_LeaveSanctioninguthority" runat="server" />
      <asp:DropDownList ID="ddl_LeaveSancAuthority" runat="server" ClientIDMode="Static" AppendDataBoundItems="true" onchange="EmpAuthority(this.value, 3)"><asp:ListItem Value="-Select-" /></asp:DropDownList></p>
    <div id="trStatus" runat="server"><asp:Label ID="lbl_EmployeeStatus" runat="server" />
      <asp:RadioButton ID="rbtn_Active" runat="server" GroupName="Status" Checked="true" /><asp:RadioButton ID="rbtn_Inactive" runat="server" GroupName="Status" />
      <asp:Label ID="lblIsActiveDate" runat="server" /> <asp:TextBox ID="txtInActive" runat="server" MaxLength="11" /></div>
    <p><asp:Label ID="lbl_CardNo" runat="server" /> <asp:TextBox ID="txt_SwipeCardNo" runat="server" MaxLength="50" onchange="EmpCardCheck(this, 'Add', 0)" /></p>
    <p><asp:Label ID="lbl_UserName" runat="server" /> <asp:TextBox ID="txt_UserName" runat="server" ReadOnly="true" /></p>
    <p><asp:Label ID="lbl_Password" runat="server" /> <asp:TextBox ID="txt_Password" runat="server" TextMode="Password" />
      <asp:Label ID="lbl_ConfirmPassword" runat="server" /> <asp:TextBox ID="txt_ConfirmPassword" runat="server" TextMode="Password" />
      <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txt_ConfirmPassword" ControlToCompare="txt_Password" Display="Dynamic" /></p>
    <p><asp:Label ID="lbl_PreviousExperience" runat="server" /> <asp:TextBox ID="txt_PrevExperience" runat="server" MaxLength="6" /></p>
    <p><asp:Label ID="lbl_Transportation" runat="server" />
      <asp:DropDownList ID="ddl_BusRouteNo" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-" /></asp:DropDownList></p>
    <p><asp:Label ID="lbl_QualifactionattheTimeofJoining" runat="server" /> <asp:TextBox ID="txt_QualAtJoiningTime" runat="server" TextMode="MultiLine" /></p>
    <p><asp:Label ID="lbl_QualificationduringEmployment" runat="server" /> <asp:TextBox ID="txt_QualDurEmployment" runat="server" TextMode="MultiLine" /></p>
    <p><asp:CheckBox ID="chk_OTEligible" runat="server" /> <asp:CheckBox ID="chk_CompOffEligible" runat="server" /> <asp:CheckBox ID="chk_CompOffAndOT" runat="server" />
      <asp:CheckBox ID="chk_ReportsExcl" runat="server" /> <asp:CheckBox ID="chk_EligibleESI" runat="server" /> <asp:CheckBox ID="chk_EligiblePF" runat="server" />
      <asp:CheckBox ID="chk_OutdoorEmployee" runat="server" /></p>
    <p><asp:Label ID="lbl_HostelWorker" runat="server" /> <asp:RadioButton ID="rbtn_HostelYes" runat="server" GroupName="Hostel" /><asp:RadioButton ID="rbtn_HostelNo" runat="server" GroupName="Hostel" Checked="true" /></p>
    <p id="pFlexible"><asp:Label ID="lblIsFlexibleTimings" runat="server" /> <asp:RadioButton ID="rbtnFlexibleTimingsYes" runat="server" GroupName="Flexible" /><asp:RadioButton ID="rbtnFlexibleTimingsNo" runat="server" GroupName="Flexible" Checked="true" /></p>
    <p><asp:Label ID="lbl_Photo" runat="server" /> <asp:FileUpload ID="fup_Photo" runat="server" /></p>
    <asp:LinkButton ID="btn_Back1" runat="server" OnClientClick="return ShowTab(0);" /> <asp:LinkButton ID="btn_Next2" runat="server" OnClientClick="return ShowTab(2);" />
    <asp:LinkButton ID="btn_Cancel2" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </div>
  <div id="PH_LeavePolicy">
    <asp:Button ID="btn_Personal_blur1" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur1" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_main" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur2" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lblEmployeeMaster2" runat="server" /></h4>
    <p><asp:Label ID="lbl_PolicyName1" runat="server" />
      <asp:DropDownList ID="ddl_LeavePolicy" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-" /></asp:DropDownList>
      <asp:LinkButton ID="btn_AddPolicy" runat="server" OnClientClick="return false;" /> <asp:LinkButton ID="btn_View" runat="server" OnClientClick="return false;" /></p>
    <asp:PlaceHolder ID="phLeaveTypes" runat="server" />
    <asp:LinkButton ID="btn_Back3" runat="server" OnClientClick="return ShowTab(1);" /> <asp:LinkButton ID="btn_Next3" runat="server" OnClientClick="return ShowTab(3);" />
    <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </div>
  <div id="PH_Others">
    <asp:Button ID="btn_Personal_blur2" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur2" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur2" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_main" runat="server" OnClientClick="return ShowTab(3);" />
    <p><asp:Label ID="lbl_PassportNo" runat="server" /> <asp:TextBox ID="txt_Passport" runat="server" MaxLength="50" />
      <asp:Label ID="lbl_PassportexpiryDate" runat="server" /> <asp:TextBox ID="txt_PExpiry" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_VisaNo" runat="server" /> <asp:TextBox ID="txt_Visa" runat="server" MaxLength="50" />
      <asp:Label ID="lbl_VisaExpiryDate" runat="server" /> <asp:TextBox ID="txt_VExpiry" runat="server" MaxLength="11" /></p>
    <p><asp:Label ID="lbl_VehicleType" runat="server" />
      <asp:DropDownList ID="ddl_VehicleType" runat="server"><asp:ListItem Value="-Select-" /><asp:ListItem Value="Two Wheeler" /><asp:ListItem Value="Four Wheeler" /></asp:DropDownList>
      <asp:Label ID="lbl_VehicleNumber" runat="server" /> <asp:TextBox ID="txt_VehicleNo" runat="server" MaxLength="50" /></p>
    <p><asp:Label ID="lbl_AnniversaryDate" runat="server" /> <asp:TextBox ID="txt_AnniversaryDate" runat="server" MaxLength="11" /></p>
    <p><span id="divlblEntrance" runat="server"><asp:Label ID="lbl_EntranceName" runat="server" /></span>
      <span id="divddlEntrance" runat="server"><asp:DropDownList ID="ddl_EntranceName" runat="server" /></span></p>
    <p><asp:Label ID="lbl_NoofSpouse" runat="server" /> <input type="text" id="txt_SpouseNo" runat="server" maxlength="2" onchange="EmpSpouseRows(this)" />
      <asp:Label ID="lbl_NoofChildren" runat="server" /> <input type="text" id="txt_ChildrenNo" runat="server" maxlength="2" onchange="EmpChildRows(this)" /></p>
    <div id="div_Spouse"></div><div id="div_Children"></div>
    <p><asp:Label ID="lblCustomField1" runat="server" /> <asp:TextBox ID="txtCustomField1" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lblCustomField2" runat="server" /> <asp:TextBox ID="txtCustomField2" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lblCustomField3" runat="server" /> <asp:TextBox ID="txtCustomField3" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lblCustomField4" runat="server" /> <asp:TextBox ID="txtCustomField4" runat="server" MaxLength="200" /></p>
    <p><asp:Label ID="lblCustomField5" runat="server" /> <asp:TextBox ID="txtCustomField5" runat="server" MaxLength="200" /></p>
    <asp:Button ID="ButSave" runat="server" OnClick="btn_Save_Click" /> <asp:LinkButton ID="btn_Back4" runat="server" OnClientClick="return ShowTab(2);" />
    <asp:LinkButton ID="btn_Cancel3" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  </div>
</asp:Content>
