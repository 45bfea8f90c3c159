<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EmployeeView" %>
<!DOCTYPE html>
<html id="htmlEmployee" runat="server">
<head runat="server">
  <title>Employee</title>
  <link id="stylebootstrap" runat="server" rel="stylesheet" /><link id="stylefontawesome" runat="server" rel="stylesheet" /><link id="stylebuild" runat="server" rel="stylesheet" /><link id="stylejvectormap" runat="server" rel="stylesheet" /><link id="styleAdminLTE" runat="server" rel="stylesheet" /><link id="styleallskins" runat="server" rel="stylesheet" /><link id="stylecustom" runat="server" rel="stylesheet" /><link id="stylefonts" runat="server" rel="stylesheet" /><link id="styledatepicker3" runat="server" rel="stylesheet" /><link id="styledaterangepicker" runat="server" rel="stylesheet" /><link id="styleProgressBar" runat="server" rel="stylesheet" />
  <script type="text/javascript" src="../js/Common.js"></script><script type="text/javascript" src="../js/Employee.js"></script>
</head>
<body>
<form id="form1" runat="server">
  <h3><asp:Label ID="lbl_HeaderEmployeeMaster" runat="server" /></h3>
  <asp:HiddenField ID="hidPage" runat="server" />
  <asp:Label ID="lbl_Personal" runat="server" /> <asp:Label ID="lbl_Official" runat="server" /> <asp:Label ID="lbl_LeavePolicy" runat="server" /> <asp:Label ID="lbl_Others" runat="server" />
  <ul><li id="li_nophoto" runat="server"><asp:Image ID="img_Photo" runat="server" /></li></ul>
  <asp:Label ID="lbl_Nophoto" runat="server" />
  <div id="PH_Personal">
    <asp:Button ID="btn_Personal_main" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lblEmployeeMaster" runat="server" /></h4>
    <p><asp:Label ID="lbl_EmployeeFirstName" runat="server" />: <asp:Label ID="lbl_EmpFirstName" runat="server" /></p>
    <p><asp:Label ID="lbl_MiddleName" runat="server" />: <asp:Label ID="lbl_EmpMiddleName" runat="server" /></p>
    <p><asp:Label ID="lbl_LastName" runat="server" />: <asp:Label ID="lbl_EmpLastName" runat="server" /></p>
    <p><asp:Label ID="lbl_FathersName" runat="server" />: <asp:Label ID="lbl_FatherName" runat="server" /></p>
    <p><asp:Label ID="lbl_MothersName" runat="server" />: <asp:Label ID="lbl_Mothername" runat="server" /></p>
    <p><asp:Label ID="lbl_BloodGroup1" runat="server" />: <asp:Label ID="lbl_BloodGroup" runat="server" /></p>
    <p><asp:Label ID="lbl_DateofBirth" runat="server" />: <asp:Label ID="lbl_dob" runat="server" /></p>
    <p><asp:Label ID="lbl_DateofBirthAsPerRec" runat="server" />: <asp:Label ID="lbl_dobRecord" runat="server" /></p>
    <p><asp:Label ID="lbl_EmailID1" runat="server" />: <asp:Label ID="lbl_EmailID" runat="server" /></p>
    <p><asp:Label ID="lbl_PersonalMailID" runat="server" />: <asp:Label ID="lbl_PEmailID" runat="server" /></p>
    <p><asp:Label ID="lbl_ContactAddress" runat="server" />: <asp:Label ID="lbl_CAddress" runat="server" /></p>
    <p><asp:Label ID="lbl_PermanentAddress" runat="server" />: <asp:Label ID="lbl_PAddress" runat="server" /></p>
    <p><asp:Label ID="lbl_Country1" runat="server" />: <asp:Label ID="lbl_Country" runat="server" /></p>
    <p><asp:Label ID="lbl_State1" runat="server" />: <asp:Label ID="lbl_State" runat="server" /></p>
    <p><asp:Label ID="lbl_City" runat="server" />: <asp:Label ID="lbl_NativePlace" runat="server" /></p>
    <p><asp:Label ID="lbl_District1" runat="server" />: <asp:Label ID="lbl_District" runat="server" /></p>
    <p><asp:Label ID="lbl_PhoneNumber" runat="server" />: <asp:Label ID="lbl_PhoneNo" runat="server" /></p>
    <p><asp:Label ID="lbl_MobileNumber" runat="server" />: <asp:Label ID="lbl_MobileNo" runat="server" /></p>
    <p><asp:Label ID="lbl_Gender1" runat="server" />: <asp:Label ID="lbl_Gender" runat="server" /></p>
    <p><asp:Label ID="lbl_Maritalstatus" runat="server" />: <asp:Label ID="lbl_MStatus" runat="server" /></p>
    <p><asp:Label ID="lbl_Nationality1" runat="server" />: <asp:Label ID="lbl_Nationality" runat="server" /></p>
    <p><asp:Label ID="lbl_Religion1" runat="server" />: <asp:Label ID="lbl_Religion" runat="server" /></p>
    <asp:Button ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" /> <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
    <asp:LinkButton ID="btn_RestoreP" runat="server" OnClick="btn_Restore_Click" /> <asp:LinkButton ID="btn_PermanentDeleteP" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  </div>
  <div id="PH_Official">
    <asp:Button ID="btn_Personal_blur" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_main" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur1" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur1" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lblEmployeeMaster1" runat="server" /></h4>
    <p><asp:Label ID="lbl_OrganizationLevel" runat="server" />: <asp:Label ID="lbl_OrgLevel" runat="server" /></p>
    <p><asp:Label ID="lbl_DateofJoining" runat="server" />: <asp:Label ID="lbl_doj" runat="server" /></p>
    <p><asp:Label ID="lbl_EmployeeID" runat="server" />: <asp:Label ID="lbl_EmpCodeID" runat="server" /></p>
    <p><asp:Label ID="lbl_UserGroup1" runat="server" />: <asp:Label ID="lbl_UserGroup" runat="server" /></p>
    <p><asp:Label ID="lbl_Designation1" runat="server" />: <asp:Label ID="lbl_Designation" runat="server" /></p>
    <p><asp:Label ID="lblDesigEffectiveDate" runat="server" />: <asp:Label ID="lblDesigEffectiveDateData" runat="server" /></p>
    <p><asp:Label ID="lbl_BasicSalary1" runat="server" />: <asp:Label ID="lbl_BasicSalary" runat="server" /></p>
    <p><asp:Label ID="lblBasicSalEffectiveDate" runat="server" />: <asp:Label ID="lblBasicSalEffectiveDateData" runat="server" /></p>
    <p><asp:Label ID="lblEmpCategory" runat="server" />: <asp:Label ID="lblEmpCategoryData" runat="server" /></p>
    <p><asp:Label ID="lblEmpCategoryEffDate" runat="server" />: <asp:Label ID="lblEmpCategoryEffDateData" runat="server" /></p>
    <p><asp:Label ID="lblEmpType" runat="server" />: <asp:Label ID="lblEmpTypeData" runat="server" /></p>
    <p><asp:Label ID="lblEmpTypeEffDate" runat="server" />: <asp:Label ID="lblEmpTypeEffDateData" runat="server" /></p>
    <p><asp:Label ID="lbl_ReportingTo1" runat="server" />: <asp:Label ID="lbl_ReportingTo" runat="server" /></p>
    <p><asp:Label ID="lbl_LeaveSanctioninguthority" runat="server" />: <asp:Label ID="lbl_LeavSancAuthority" runat="server" /></p>
    <p><asp:Label ID="lbl_CardNo" runat="server" />: <asp:Label ID="lbl_SwipecardNo" runat="server" /></p>
    <p><asp:Label ID="lbl_UserName1" runat="server" />: <asp:Label ID="lbl_Username" runat="server" /></p>
    <p><asp:Label ID="lbl_PreviousExperience" runat="server" />: <asp:Label ID="lbl_PrevExp" runat="server" /></p>
    <p><asp:Label ID="lbl_Transportation" runat="server" />: <asp:Label ID="lbl_BusNo" runat="server" /></p>
    <p><asp:Label ID="lbl_QualifactionattheTimeofJoining" runat="server" />: <asp:Label ID="lbl_QualJoin" runat="server" /></p>
    <p><asp:Label ID="lbl_QualificationduringEmployment" runat="server" />: <asp:Label ID="lbl_QualEmployment" runat="server" /></p>
    <p><asp:Label ID="lbl_OTEligible1" runat="server" />: <asp:Label ID="lbl_OTEligible" runat="server" /></p>
    <p><asp:Label ID="lbl_CompensationOffEligible" runat="server" />: <asp:Label ID="lbl_COffEligible" runat="server" /></p>
    <p><asp:Label ID="lbl_CompOffAndOT" runat="server" />: <asp:Label ID="lbl_CompOffOT" runat="server" /></p>
    <p><asp:Label ID="lbl_ExcludefromReports" runat="server" />: <asp:Label ID="lbl_ExclReport" runat="server" /></p>
    <p><asp:Label ID="lbl_EligiblefoESI" runat="server" />: <asp:Label ID="lbl_ESIeligible" runat="server" /></p>
    <p><asp:Label ID="lbl_PFeligible" runat="server" />: <asp:Label ID="lbl_PFeligibleData" runat="server" /></p>
    <p><asp:Label ID="lbl_OutDoorEmployee" runat="server" />: <asp:Label ID="lbl_OutdoorEmp" runat="server" /></p>
    <p><asp:Label ID="lblHostelWorker" runat="server" />: <asp:Label ID="lblHostelWorkerData" runat="server" /></p>
    <div id="trStatus" runat="server"><asp:Label ID="lbl_EmployeeStatus" runat="server" />: <asp:Label ID="lbl_EmpStatus" runat="server" />
      <asp:Label ID="lblIsActiveDate" runat="server" /> <asp:Label ID="lbl_EmpInActiveDate" runat="server" Visible="false" /></div>
    <div id="divFlexibleTimings" runat="server"><asp:Label ID="lblFlexibleTimings" runat="server" />: <asp:Label ID="lblFlexibleTimingsData" runat="server" /></div>
    <asp:LinkButton ID="btn_Modify1" runat="server" OnClick="btn_Modify_Click" /> <asp:LinkButton ID="btn_Delete1" runat="server" OnClick="btn_Delete_Click" />
    <asp:LinkButton ID="btn_RestoreOf" runat="server" OnClick="btn_Restore_Click" /> <asp:LinkButton ID="btn_PermanentDeleteOf" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_Cancel1" runat="server" OnClick="btn_Cancel_Click" />
  </div>
  <div id="PH_LeavePolicy">
    <asp:Button ID="btn_Personal_blur1" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur1" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_main" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_blur2" runat="server" OnClientClick="return ShowTab(3);" />
    <h4><asp:Label ID="lblEmployeeMaster2" runat="server" /></h4>
    <div id="div_LeavePolicy"></div>
    <asp:PlaceHolder ID="phLeaveTypes" runat="server" />
    <asp:LinkButton ID="btn_Modify2" runat="server" OnClick="btn_Modify_Click" /> <asp:LinkButton ID="btn_Delete2" runat="server" OnClick="btn_Delete_Click" />
    <asp:LinkButton ID="btn_RestoreLP" runat="server" OnClick="btn_Restore_Click" /> <asp:LinkButton ID="btn_PermanentDeleteLP" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_Cancel2" runat="server" OnClick="btn_Cancel_Click" />
  </div>
  <div id="PH_Others">
    <asp:Button ID="btn_Personal_blur2" runat="server" OnClientClick="return ShowTab(0);" /><asp:Button ID="btn_Official_blur2" runat="server" OnClientClick="return ShowTab(1);" /><asp:Button ID="btn_LeavePolicy_blur2" runat="server" OnClientClick="return ShowTab(2);" /><asp:Button ID="btn_Others_main" runat="server" OnClientClick="return ShowTab(3);" />
    <p><asp:Label ID="lbl_PassportNo1" runat="server" />: <asp:Label ID="lbl_PassportNo" runat="server" /></p>
    <p><asp:Label ID="lbl_PassportexpiryDate" runat="server" />: <asp:Label ID="lbl_PExpiry" runat="server" /></p>
    <p><asp:Label ID="lbl_VisaNO1" runat="server" />: <asp:Label ID="lbl_VisaNo" runat="server" /></p>
    <p><asp:Label ID="lbl_VisaExpiryDate" runat="server" />: <asp:Label ID="lbl_VExpiry" runat="server" /></p>
    <p><asp:Label ID="lbl_VehicleType1" runat="server" />: <asp:Label ID="lbl_VehicleType" runat="server" /></p>
    <p><asp:Label ID="lbl_VehicleNumber" runat="server" />: <asp:Label ID="lbl_VehicleNo" runat="server" /></p>
    <p><asp:Label ID="lbl_AnniversaryDate" runat="server" />: <asp:Label ID="lbl_AnnivDate" runat="server" /></p>
    <p><asp:Label ID="lbl_NoofSpouse" runat="server" />: <asp:Label ID="lbl_SpouseNo" runat="server" /></p>
    <p><asp:Label ID="lbl_NoofChildren" runat="server" />: <asp:Label ID="lbl_Children" runat="server" /></p>
    <p><asp:Label ID="lblCustomField1" runat="server" />: <asp:Label ID="lblCustomField1Value" runat="server" /></p>
    <p><asp:Label ID="lblCustomField2" runat="server" />: <asp:Label ID="lblCustomField2Value" runat="server" /></p>
    <p><asp:Label ID="lblCustomField3" runat="server" />: <asp:Label ID="lblCustomField3Value" runat="server" /></p>
    <p><asp:Label ID="lblCustomField4" runat="server" />: <asp:Label ID="lblCustomField4Value" runat="server" /></p>
    <p><asp:Label ID="lblCustomField5" runat="server" />: <asp:Label ID="lblCustomField5Value" runat="server" /></p>
    <p><span id="divlblEntrance" runat="server"><asp:Label ID="lbl_EntranceName" runat="server" /></span>: <span id="divddlEntrance" runat="server"><asp:Label ID="lbl_EntranceName_Value" runat="server" /></span></p>
    <div id="div_Spouse"></div><div id="div_Children"></div>
    <asp:LinkButton ID="btn_Modify3" runat="server" OnClick="btn_Modify_Click" /> <asp:LinkButton ID="btn_Delete3" runat="server" OnClick="btn_Delete_Click" />
    <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" /> <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
    <asp:LinkButton ID="btn_Cancel3" runat="server" OnClick="btn_Cancel_Click" />
  </div>
</form>
</body>
</html>
