<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeavePermissionAdd" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/LeavePermission.js"></script>
  <h3><asp:Label ID="lbl_HeaderPermission" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server" style="display:none"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <div id="divAdmin" runat="server"><asp:Label ID="lblSelectEmployee" runat="server" />
    <asp:Label ID="lblEmpId" runat="server" /> <asp:TextBox ID="txt_EmployeeId" runat="server" onchange="GetEmployeeName(this);" /> <asp:LinkButton ID="btn_Search" runat="server" OnClientClick="return false;" />
    <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txt_Name" runat="server" />
    <iframe id="iframePopup" runat="server" style="display:none"></iframe></div>
  <div id="divEmployees" runat="server"><asp:Label ID="lbl_EmployeeID1" runat="server" /> <asp:Label ID="lbl_EmployeeID" runat="server" />
    <asp:Label ID="lbl_EmployeeName1" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /></div>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hdnNoOfHours" runat="server" />
  <input type="hidden" id="hdnEmployeeId" runat="server" /><input type="hidden" id="hdnRemainNoOfHours" runat="server" /><input type="hidden" id="hdnNegativeValue" runat="server" />
  <p><asp:Label ID="lbl_PermissionApplicationDate1" runat="server" /> <asp:Label ID="lbl_PermissionApplicationDate" runat="server" /></p>
  <p><asp:Label ID="lbl_PermissionDate" runat="server" /> <asp:TextBox ID="TxtPermissionDate" runat="server" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="TxtPermissionDate" OnServerValidate="CompareCurrentdate" Display="Dynamic" /></p>
  <p><asp:Label ID="lbl_PermisssionTime" runat="server" /> <asp:Label ID="lbl_StartTime" runat="server" /> <asp:TextBox ID="txt_StartTime" runat="server" />
    <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txt_StartTime" OnServerValidate="CompareDate" Display="Dynamic" />
    <asp:Label ID="lbl_EndTime" runat="server" /> <asp:TextBox ID="txt_EndTime" runat="server" />
    <asp:CustomValidator ID="CustomValidator3" runat="server" ControlToValidate="txt_EndTime" OnServerValidate="CompareTodate" Display="Dynamic" /></p>
  <p><asp:Label ID="lbl_RemainingNumberofHours" runat="server" /> <asp:Label ID="lblRemainNoOfHours" runat="server" /></p>
  <p><asp:Label ID="lbl_NumberofHoursapplied" runat="server" /> <asp:TextBox ID="txt_NumberOfHours" runat="server" ReadOnly="true" />
    <asp:LinkButton ID="btn_CalculateHrs" runat="server" OnClientClick="return CalculateHours();">&#8635;</asp:LinkButton></p>
  <p><asp:Label ID="lbl_Reason" runat="server" /> <asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></p>
  <p><asp:Label ID="lblApprovalCC" runat="server" /> <asp:TextBox ID="txtApprovalCC" runat="server" /> <asp:Button ID="btnApprovalCC" runat="server" Text="CC" OnClientClick="return false;" /></p>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" /> <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  <asp:Label ID="lbl_Error" runat="server" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
