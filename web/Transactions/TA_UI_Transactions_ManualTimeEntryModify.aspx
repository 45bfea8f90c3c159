<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_Transaction_ManualTimeEntryModify" EnableEventValidation="false" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/ManualTimeEntry.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <div><asp:Label ID="lbl_TypeOfManualEntry" runat="server" /> <asp:RadioButton ID="rbtSingle" runat="server" GroupName="Type" Checked="true" /> <asp:RadioButton ID="rbtGroup" runat="server" GroupName="Type" /></div>
  <div><asp:Label ID="lbl_GroupEntryType" runat="server" /> <asp:RadioButton ID="rbtBusLate" runat="server" GroupName="GroupType" /> <asp:RadioButton ID="rbtOnDuty" runat="server" GroupName="GroupType" />
    <asp:Label ID="lblGroupEntryEmployees" runat="server" /> <asp:Button ID="btnGroupEmployees" runat="server" /></div>
  <div><asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txt_EmployeeId" runat="server" onblur="GetEmployeeName(this);" /></div>
  <div><asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_Name" runat="server" /><asp:Label ID="lblname" runat="server" /></div>
  <div><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" /> <asp:Label ID="lbl_EntryDate" runat="server" /></div>
  <div><asp:Label ID="lbl_EntranceName" runat="server" /> <asp:DropDownList ID="ddlEntranceName" runat="server" onchange="FillTerminals(this);"><asp:ListItem>-Select-</asp:ListItem></asp:DropDownList></div>
  <div><asp:Label ID="lbl_InDate" runat="server" /> <asp:TextBox ID="txt_InDate" runat="server" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CheckInDate" Display="None" /></div>
  <div><asp:Label ID="lbl_InTime" runat="server" /> <asp:TextBox ID="txt_ShiftIn" runat="server" /></div>
  <div><asp:Label ID="lbl_InTerminal" runat="server" /> <asp:DropDownList ID="ddlInTerminals" runat="server" onchange="FillPunchTypes(this, 'I');" />
    <input type="hidden" id="hdn_InTerminal" runat="server" /></div>
  <div><asp:Label ID="lbl_InPunchType" runat="server" /> <asp:DropDownList ID="ddlInPunchTypes" runat="server" onchange="CopyValue(this, 'hdn_InPunchType');" />
    <input type="hidden" id="hdn_InPunchType" runat="server" /></div>
  <div><asp:Label ID="lbl_OutDate" runat="server" /> <asp:TextBox ID="txt_OutDate" runat="server" />
    <asp:CustomValidator ID="CustomValidator3" runat="server" OnServerValidate="CheckOutDate" Display="None" /></div>
  <div><asp:Label ID="lbl_OutTime" runat="server" /> <asp:TextBox ID="txt_ShiftOut" runat="server" /></div>
  <div><asp:Label ID="lbl_OutTerminal" runat="server" /> <asp:DropDownList ID="ddlOutTerminals" runat="server" onchange="FillPunchTypes(this, 'O');" />
    <input type="hidden" id="hdn_OutTerminal" runat="server" /></div>
  <div><asp:Label ID="lbl_OutPunchType" runat="server" /> <asp:DropDownList ID="ddlOutPunchTypes" runat="server" onchange="CopyValue(this, 'hdn_OutPunchType');" />
    <input type="hidden" id="hdn_OutPunchType" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hiddenTime" runat="server" />
  <div><asp:Label ID="lbl_Reason" runat="server" /> <asp:TextBox ID="txt_Reason" runat="server" TextMode="MultiLine" /></div>
  <div><asp:Label ID="lbl_Status1" runat="server" /> <asp:Label ID="lbl_Status" runat="server" /></div>
  <div><asp:Label ID="lblEntryType" runat="server" /> <asp:Label ID="lbl_EntryType" runat="server" /></div>
  <div><asp:Label ID="lbl_RouteName" runat="server" /> <asp:DropDownList ID="ddlRouteName" runat="server" /> <asp:Button ID="btn_View" runat="server" /></div>
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="ManualTimeEntry();" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowSummary="false" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
