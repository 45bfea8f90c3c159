<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_Left" %>
<div id="mnu" runat="server"><span class="LeftMenuHeader">Masters</span>
  <a class="leftMenu" href="../Masters/TA_UI_Master_Employee.aspx">Employees</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_StateList.aspx">States</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_ReligionList.aspx">Religions</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_GradeList.aspx">Grades</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_TitleFirstAdd.aspx">Designations</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_EmployeeTypeList.aspx">Employee types</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_EmployeeCategorylist.aspx">Employee categories</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_ShiftDetails.aspx">Shifts</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_PunchTypes_List.aspx">Punch types</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_AttandanceCode.aspx">Attendance codes</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_OverTimeType.aspx">Overtime types</a>
  <a class="leftMenu" href="../Masters/TA_UI_Master_TerminalDatatype.aspx">Terminal data types</a>
</div>
