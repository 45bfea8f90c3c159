<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutySanctionModify" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <script type="text/javascript">function setStatus(s) { document.getElementById('<%= hfstatus.ClientID %>').value = s; }</script>
  <asp:HiddenField ID="hfstatus" runat="server" /><asp:HiddenField ID="hdnAutorityLevel" runat="server" /><asp:HiddenField ID="hdnStatusofApplication" runat="server" />
  <asp:Label ID="lblLoading" runat="server" Style="display:none" /> <asp:Label ID="lbl_Man" runat="server" />
  <p><asp:Label ID="lblEntryType" runat="server" />: <asp:Label ID="lbl_EntryType" runat="server" /> <asp:Label ID="lbl_OnDutyType" runat="server" />: <asp:Label ID="lblOnDutyTypeName" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeId" runat="server" />: <asp:Label ID="lbl_EmpId" runat="server" /></p>
  <p><asp:Label ID="lbl_EmployeeName" runat="server" />: <asp:Label ID="lbl_EmpName" runat="server" /></p>
  <p><asp:Label ID="lbl_ManualTimeEntryDate" runat="server" />: <asp:Label ID="lbl_EntryDate" runat="server" /></p>
  <asp:Label ID="lbl_Shiftname1" runat="server" Visible="false" /><asp:Label ID="lbl_EntranceName1" runat="server" Visible="false" />
  <asp:Label ID="lbl_InPunchType1" runat="server" Visible="false" /><asp:Label ID="lbl_OutPunchType1" runat="server" Visible="false" />
  <div id="divSingle" runat="server">
    <p><asp:Label ID="lbl_InDate1" runat="server" />: <asp:Label ID="lbl_InDate" runat="server" /> <asp:Label ID="lbl_InTime1" runat="server" />: <asp:Label ID="lbl_InTime" runat="server" /></p>
    <p><asp:Label ID="lbl_OutDate1" runat="server" />: <asp:Label ID="lbl_OutDate" runat="server" /> <asp:Label ID="lbl_OutTime1" runat="server" />: <asp:Label ID="lbl_OutTime" runat="server" /></p>
  </div>
  <div id="divMulti" runat="server">
    <p><asp:Label ID="lblFromDate1" runat="server" />: <asp:Label ID="lblFromDate" runat="server" /> <asp:Label ID="lblFromSession1" runat="server" />: <asp:Label ID="lblFromSession" runat="server" /></p>
    <p><asp:Label ID="lblToDate1" runat="server" />: <asp:Label ID="lblToDate" runat="server" /> <asp:Label ID="lblTosession1" runat="server" />: <asp:Label ID="lblTosession" runat="server" /></p>
  </div>
  <p><asp:Label ID="lbl_Reason1" runat="server" />: <asp:Label ID="lbl_Reason" runat="server" /></p>
  <p><asp:Label ID="lbl_Status1" runat="server" />: <asp:Label ID="lbl_Status" runat="server" /></p>
  <p><asp:Label ID="lblStatus" runat="server" />:
    <asp:RadioButton ID="rbPending" runat="server" GroupName="Status" onclick="setStatus('Pending')" />
    <asp:RadioButton ID="rbForwarded" runat="server" GroupName="Status" onclick="setStatus('Forwarded')" />
    <asp:RadioButton ID="rbApproved" runat="server" GroupName="Status" onclick="setStatus('Approved')" />
    <asp:RadioButton ID="rbRejected" runat="server" GroupName="Status" onclick="setStatus('Rejected')" />
    <asp:RadioButton ID="rbResend" runat="server" GroupName="Status" Visible="false" /><asp:RadioButton ID="rbReply" runat="server" GroupName="Status" Visible="false" /></p>
  <p><asp:Label ID="lbl_Remarks" runat="server" />: <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <div id="divLeaveConversation" runat="server"></div>
  <asp:Button ID="btn_Modify" runat="server" Visible="false" />
  <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>
