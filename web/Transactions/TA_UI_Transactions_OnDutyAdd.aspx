<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutyAdd" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/ManualTimeEntry.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hiddenTime" runat="server" />
  <asp:HiddenField ID="hdfStartTime" runat="server" /><asp:HiddenField ID="hdfStartEnd" runat="server" /><asp:HiddenField ID="hdnEmployeeId" runat="server" />
  <asp:HiddenField ID="hdn_InTerminal" runat="server" /><asp:HiddenField ID="hdn_OutTerminal" runat="server" /><asp:HiddenField ID="hdn_InPunchType" runat="server" /><asp:HiddenField ID="hdn_OutPunchType" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Error" runat="server" /> <asp:Label ID="lblLoading" runat="server" Style="display:none" />
  <table>
    <tr><td><asp:Label ID="lbl_TypeOfManualEntry" runat="server" /></td><td><asp:RadioButton ID="rbtSingle" runat="server" GroupName="Kind" Visible="false" /> <asp:RadioButton ID="rbtGroup" runat="server" GroupName="Kind" /></td></tr>
    <tr><td><asp:Label ID="lbl_GroupEntryType" runat="server" /></td><td><asp:RadioButton ID="rbtOnDuty" runat="server" GroupName="Type" /> <asp:RadioButton ID="rbtBusLate" runat="server" GroupName="Type" Visible="false" /></td></tr>
    <tr id="trEmployeeID" runat="server"><td><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:Label ID="lbl_Employees" runat="server" /></td>
      <td><asp:TextBox ID="txt_EmployeeId" runat="server" onchange="GetEmployeeName(this);" /> <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_Name" runat="server" /> <asp:Label ID="lblSelectEmployee" runat="server" />
        <asp:Button ID="btn_View" runat="server" Visible="false" /> <asp:Button ID="btn_ViewEmployees" runat="server" Visible="false" /></td></tr>
    <tr><td><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" /></td><td><asp:Label ID="lbl_EntryDate" runat="server" /></td></tr>
    <tr style="display:none"><td><asp:Label ID="lbl_RouteName" runat="server" /></td><td><asp:DropDownList ID="ddlRouteName" runat="server"><asp:ListItem Value="0" /></asp:DropDownList></td></tr>
    <tr style="display:none"><td><asp:Label ID="lbl_EntranceName" runat="server" /></td><td><asp:DropDownList ID="ddlEntranceName" runat="server"><asp:ListItem Value="0" /></asp:DropDownList></td></tr>
    <tr style="display:none"><td><asp:Label ID="lbl_InTerminal" runat="server" /> <asp:DropDownList ID="ddlInTerminals" runat="server" /></td><td><asp:Label ID="lbl_OutTerminal" runat="server" /> <asp:DropDownList ID="ddlOutTerminals" runat="server" /></td></tr>
    <tr style="display:none"><td><asp:Label ID="lbl_InPunchType" runat="server" /> <asp:DropDownList ID="ddlInPunchTypes" runat="server" /></td><td><asp:Label ID="lbl_OutPunchType" runat="server" /> <asp:DropDownList ID="ddlOutPunchTypes" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_SingleDay" runat="server" /></td><td><asp:RadioButton ID="rbSingleDayYes" runat="server" GroupName="Day" AutoPostBack="true" OnCheckedChanged="rbSingleDayYes_CheckedChanged" Checked="true" />
      <asp:RadioButton ID="rbSingleDayNo" runat="server" GroupName="Day" AutoPostBack="true" OnCheckedChanged="rbSingleDayNo_CheckedChanged" /></td></tr>
    <tr><td><asp:Label ID="lbl_OttHoliday" runat="server" /></td><td><asp:RadioButton ID="rbIncludingWeeklyOff" runat="server" GroupName="Week" Checked="true" /> <asp:RadioButton ID="rbExcludingWeeklyOff" runat="server" GroupName="Week" /></td></tr>
    <tr id="tr_ShiftDate" runat="server"><td><asp:Label ID="lbl_ShiftDate" runat="server" /></td><td><asp:TextBox ID="txt_ShiftDate" runat="server" /></td></tr>
    <tr id="tr_InDate" runat="server"><td><asp:Label ID="lbl_InDate" runat="server" /></td><td><asp:TextBox ID="txt_InDate" runat="server" />
      <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txt_InDate" OnServerValidate="CheckInDate" Display="Dynamic" /></td></tr>
    <tr id="tr_Start_Session" runat="server"><td><asp:Label ID="lblSessionstart" runat="server" /></td><td><asp:DropDownList ID="ddl_SessionFrom" runat="server"><asp:ListItem>First half</asp:ListItem><asp:ListItem>Second half</asp:ListItem></asp:DropDownList></td></tr>
    <tr id="tr_OutDate" runat="server"><td><asp:Label ID="lbl_OutDate" runat="server" /></td><td><asp:TextBox ID="txt_OutDate" runat="server" />
      <asp:CustomValidator ID="CustomValidator3" runat="server" ControlToValidate="txt_OutDate" OnServerValidate="CheckOutDate" Display="Dynamic" /></td></tr>
    <tr id="tr_End_Session" runat="server"><td><asp:Label ID="lblSessionEnd" runat="server" /></td><td><asp:DropDownList ID="ddl_SessionTo" runat="server"><asp:ListItem>First half</asp:ListItem><asp:ListItem Selected="True">Second half</asp:ListItem></asp:DropDownList></td></tr>
    <tr id="tr_InTime" runat="server"><td><asp:Label ID="lbl_InTime" runat="server" /></td><td><asp:TextBox ID="txt_ShiftIn" runat="server" /></td></tr>
    <tr id="tr_OutTime" runat="server"><td><asp:Label ID="lbl_OutTime" runat="server" /></td><td><asp:TextBox ID="txt_ShiftOut" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:TextBox ID="txt_Reason" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" /> <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
