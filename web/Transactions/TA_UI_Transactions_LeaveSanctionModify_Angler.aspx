<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveSanctionModify_Angler" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function RedirectionFunction() { location.replace('TA_UI_Transactions_LeaveSanction_Angler.aspx'); }
    function hidedivPrivateNotes() { document.getElementById('divPrivateNotes').style.display = 'none'; }
    function showhidedivPrivateNotes() { document.getElementById('divPrivateNotes').style.display = document.getElementById('<%= chkBoxPrivateNotes.ClientID %>').checked ? '' : 'none'; }
  </script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="hdnEmployeeId" runat="server" /><asp:HiddenField ID="hdnStatusofApplication" runat="server" /><asp:HiddenField ID="hdnAutorityLevel" runat="server" />
  <table>
    <tr><td><asp:Label ID="lblEmployeeIdData" runat="server" /></td><td><asp:Label ID="lbl_EmpName" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /></td><td><asp:Label ID="lblLevel" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lblLeaveApplicationDateData" runat="server" /></td><td><asp:Label ID="lblLeaveAvailedMonthData" runat="server" /></td><td><asp:Label ID="lblLeaveAvailedYearData" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:Label ID="lblReason" runat="server" /></td></tr>
  </table>
  <asp:GridView ID="grv_LeaveApplication" runat="server" AutoGenerateColumns="false" OnRowDataBound="grv_LeaveApplication_RowDataBound">
    <Columns>
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblLeaveFrom" runat="server" Text='<%# Eval("LeaveFrom") %>' /> <asp:Label ID="lblLeaveTo" runat="server" Text='<%# Eval("LeaveTo") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Type" /><asp:BoundField DataField="LeaveType" /><asp:BoundField DataField="NumberOfDays" /><asp:BoundField DataField="Status" />
    </Columns>
  </asp:GridView>
  <asp:RadioButton ID="rbtnP" runat="server" GroupName="Intimation" Text="P" />
  <asp:RadioButton ID="rbtnUPWI" runat="server" GroupName="Intimation" Text="UP-WI" />
  <asp:RadioButton ID="rbtnUPWOI" runat="server" GroupName="Intimation" Text="UP-WOI" />
  <div id="divLeaveConversation" runat="server"></div>
  <div id="divNotesConversation" runat="server"></div>
  <asp:Label ID="lbl_Remarks" runat="server" /> <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" />
  <asp:CheckBox ID="chkBoxPrivateNotes" runat="server" Text="Private notes" onclick="showhidedivPrivateNotes()" />
  <div id="divPrivateNotes"><asp:TextBox ID="txtApprovalTO" runat="server" /> <asp:TextBox ID="txtApprovalCC" runat="server" /></div>
  <div id="divStatus" runat="server">
    <asp:RadioButton ID="rbApproved" runat="server" GroupName="Status" Text="Approved" AutoPostBack="true" OnCheckedChanged="rbApproved_OnCheckedChanged" />
    <asp:RadioButton ID="rbForwarded" runat="server" GroupName="Status" Text="Forwarded" AutoPostBack="true" OnCheckedChanged="rbForwarded_OnCheckedChanged" />
    <asp:RadioButton ID="rbPending" runat="server" GroupName="Status" Text="Pending" AutoPostBack="true" OnCheckedChanged="rbPending_OnCheckedChanged" />
    <asp:RadioButton ID="rbRejected" runat="server" GroupName="Status" Text="Rejected" AutoPostBack="true" OnCheckedChanged="rbRejected_OnCheckedChanged" />
    <asp:RadioButton ID="rbResend" runat="server" GroupName="Status" Text="Resend" AutoPostBack="true" OnCheckedChanged="rbResend_OnCheckedChanged" />
    <asp:RadioButton ID="rbReply" runat="server" GroupName="Status" Text="Reply" AutoPostBack="true" OnCheckedChanged="rbReply_OnCheckedChanged" />
  </div>
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>
