<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveApplicationAdd" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/LeaveApplication.js"></script>
  <h3><asp:Label ID="lbl_HeaderLeaveApplication" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblLoading" runat="server" style="display:none" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="hdnEmployeeId" runat="server" /><asp:HiddenField ID="hfEmployeeCode" runat="server" />
  <asp:HiddenField ID="hdnTxtLeaveTypeId" runat="server" /><asp:HiddenField ID="hdnNumberofDaysApplied" runat="server" /><asp:HiddenField ID="hdnleaveRemaining" runat="server" />
  <asp:HiddenField ID="hdnApplicationYear" runat="server" /><asp:HiddenField ID="hdnSuccessiveYear" runat="server" /><asp:HiddenField ID="Intervening" runat="server" />
  <asp:Label ID="lblIndicatesMandatoryFields" runat="server" />
  <p><asp:Label ID="lblApplicationYear" runat="server" /> <asp:RadioButton ID="rbtnCurrentYear" runat="server" GroupName="Year" Checked="true" /> <asp:RadioButton ID="rbtnSuccessiveYear" runat="server" GroupName="Year" /></p>
  <div id="divAdmin" runat="server"><asp:Label ID="lblSelectEmployee" runat="server" /> <select id="ddlEmployee" onchange="EmployeeChosen(this);"></select>
    <asp:Label ID="lblEmpId" runat="server" /> <input type="text" id="txt_EmployeeId" onchange="GetEmployeeName(this);" /> <asp:Label ID="lblempname" runat="server" /> <input type="text" id="txt_Name" readonly="readonly" />
    <script type="text/javascript">LoadEmployees();</script></div>
  <div id="divEmployees" runat="server"><asp:Label ID="lblEmployeeId" runat="server" /> <asp:Label ID="lblEmployeeIdData" runat="server" />
    <asp:Label ID="lblEmployeeName" runat="server" /> <asp:Label ID="lblEmployeeNameData" runat="server" /></div>
  <p><asp:Label ID="lblLeaveApplicationDate" runat="server" /> <asp:Label ID="lblLeaveApplicationDateData" runat="server" /></p>
  <p><asp:Label ID="lblLeaveRestrictedHoliday" runat="server" />
    <asp:DropDownList ID="ddl_Type" runat="server" onchange="LoadLeaveTypes();"><asp:ListItem Value="-Select-" /><asp:ListItem Value="Leave" /><asp:ListItem Value="Restricted Holiday" /><asp:ListItem Value="Comp Off" /><asp:ListItem Value="LOP" /></asp:DropDownList>
    <asp:Label ID="lblLeave" runat="server" /> <asp:Label ID="lblLeaveType" runat="server" />
    <asp:DropDownList ID="ddl_LeaveType" runat="server" onchange="LeaveTypeChanged(this);"><asp:ListItem Value="-Select-" /></asp:DropDownList>
    <asp:Button ID="btnQuota" runat="server" OnClientClick="OpenWindowLeaveQuota(document.getElementById(IdOf('hdnEmployeeId')).value);return false;" /></p>
  <p><asp:Label ID="lblFromDate" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" onchange="CountDays();LoadLeaveTypes();" />
    <asp:Label ID="lblToDate" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" onchange="CountDays();LoadLeaveTypes();" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CompareCurrentdate" Display="Dynamic" />
    <asp:CustomValidator ID="CustomValidator2" runat="server" OnServerValidate="CompareTodate" Display="Dynamic" />
    <asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="Dynamic" /></p>
  <p><asp:Label ID="lblSession" runat="server" />
    <asp:DropDownList ID="ddl_SessionFrom" runat="server" onchange="CountDays();"><asp:ListItem Value="-Select-" /><asp:ListItem Value="First half" /><asp:ListItem Value="Second half" /></asp:DropDownList>
    <asp:DropDownList ID="ddl_SessionTo" runat="server" onchange="CountDays();"><asp:ListItem Value="-Select-" /><asp:ListItem Value="First half" /><asp:ListItem Value="Second half" /></asp:DropDownList></p>
  <p><asp:Label ID="lblNumberofdaysapplied" runat="server" /> <span id="spnDays"></span>
    <asp:Label ID="lblRemainingNumberofLeave" runat="server" /> <span id="spnRemaining"></span></p>
  <div id="divBorrow"><asp:CheckBox ID="chkBorrowLeave" runat="server" /></div>
  <p><asp:Label ID="lblReason" runat="server" /> <asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnAdd" runat="server" OnClick="btn_add_Click" />
  <asp:Button ID="btnCancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>
