<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutyEntryModify" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <table>
    <tr><td><asp:Label ID="lbl_EmployeeId" runat="server" /></td><td><asp:Label ID="lbl_EmpId" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_EmployeeName" runat="server" /></td><td><asp:Label ID="lbl_EmpName" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" /></td><td><asp:Label ID="lbl_EntryDate" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_SingleDay" runat="server" /></td><td><asp:RadioButton ID="rbSingleDayYes" runat="server" GroupName="Day" AutoPostBack="true" OnCheckedChanged="rbSingleDayYes_CheckedChanged" />
      <asp:RadioButton ID="rbSingleDayNo" runat="server" GroupName="Day" AutoPostBack="true" OnCheckedChanged="rbSingleDayNo_CheckedChanged" /></td></tr>
    <tr><td><asp:Label ID="lbl_OttHoliday" runat="server" /></td><td><asp:RadioButton ID="rbIncludingWeeklyOff" runat="server" GroupName="Week" /> <asp:RadioButton ID="rbExcludingWeeklyOff" runat="server" GroupName="Week" /></td></tr>
    <tr id="tr_ShiftDate" runat="server"><td><asp:Label ID="lbl_ShiftDate" runat="server" /></td><td><asp:TextBox ID="txt_ShiftDate" runat="server" /></td></tr>
    <tr id="tr_InDate" runat="server"><td><asp:Label ID="lbl_InDate" runat="server" /></td><td><asp:TextBox ID="txt_InDate" runat="server" /></td></tr>
    <tr id="tr_Start_Session" runat="server"><td><asp:Label ID="lblSessionstart" runat="server" /></td><td><asp:DropDownList ID="ddl_SessionFrom" runat="server"><asp:ListItem>First half</asp:ListItem><asp:ListItem>Second half</asp:ListItem></asp:DropDownList></td></tr>
    <tr id="tr_OutDate" runat="server"><td><asp:Label ID="lbl_OutDate" runat="server" /></td><td><asp:TextBox ID="txt_OutDate" runat="server" /></td></tr>
    <tr id="tr_End_Session" runat="server"><td><asp:Label ID="lblSessionEnd" runat="server" /></td><td><asp:DropDownList ID="ddl_SessionTo" runat="server"><asp:ListItem>First half</asp:ListItem><asp:ListItem Selected="True">Second half</asp:ListItem></asp:DropDownList></td></tr>
    <tr id="tr_InTime" runat="server"><td><asp:Label ID="lbl_InTime" runat="server" /></td><td><asp:TextBox ID="txt_ShiftIn" runat="server" /></td></tr>
    <tr id="tr_OutTime" runat="server"><td><asp:Label ID="lbl_OutTime" runat="server" /></td><td><asp:TextBox ID="txt_ShiftOut" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:TextBox ID="txt_Reason" runat="server" TextMode="MultiLine" /></td></tr>
  </table>
  <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" /> <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
