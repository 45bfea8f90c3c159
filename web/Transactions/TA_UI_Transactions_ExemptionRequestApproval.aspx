<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ExemptionRequestApproval" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="cc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <script type="text/javascript">function setStatus(s) { document.getElementById('<%= hfstatus.ClientID %>').value = s; }</script>
  <asp:Label ID="lbl_Man" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <cc1:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <p><asp:Label ID="lbl_EmployeeId" runat="server" />: <asp:Label ID="lbl_EmpId" runat="server" /><asp:Label ID="lblEmpAutoID" runat="server" Style="display:none" /></p>
  <p><asp:Label ID="lbl_EmployeeName" runat="server" />: <asp:Label ID="lbl_EmpName" runat="server" /></p>
  <p><asp:Label ID="lblDate" runat="server" Text="Date" />: <asp:Label ID="lblDatevalue" runat="server" /> <asp:Label ID="lblInTime" runat="server" Text="In Time" />: <asp:Label ID="lblInTimevalue" runat="server" /> <asp:Label ID="lbllateby" runat="server" Text="Late By" />: <asp:Label ID="lbllatebyvalue" runat="server" /></p>
  <p><asp:Label ID="lbl_Reason1" runat="server" />: <asp:Label ID="lbl_Reason" runat="server" /></p>
  <p><asp:Label ID="lbl_Status1" runat="server" />: <asp:Label ID="lbl_Status" runat="server" /></p>
  <div id="divStatus" runat="server"><asp:Label ID="lblStatus" runat="server" />:
    <asp:RadioButton ID="rbPending" runat="server" GroupName="Status" onclick="setStatus('Pending')" />
    <asp:RadioButton ID="rbForwarded" runat="server" GroupName="Status" onclick="setStatus('Forwarded')" />
    <asp:RadioButton ID="rbApproved" runat="server" GroupName="Status" onclick="setStatus('Approved')" />
    <asp:RadioButton ID="rbRejected" runat="server" GroupName="Status" onclick="setStatus('Rejected')" />
    <asp:RadioButton ID="rbResend" runat="server" GroupName="Status" Visible="false" /><asp:RadioButton ID="rbReply" runat="server" GroupName="Status" Visible="false" /></div>
  <asp:HiddenField ID="hfstatus" runat="server" />
  <p><asp:Label ID="lbl_Remarks" runat="server" />: <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></p>
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
