<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_PermissionSanctionModify" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
    <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
    <table>
      <tr><td><asp:Label ID="lbl_empid" runat="server" /></td><td><asp:Label ID="lblempid" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_EmpName" runat="server" /></td><td><asp:Label ID="lbl_EmployeeName" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Permissiondate" runat="server" /></td><td><asp:Label ID="lblPermissionDate" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_PermissionFromTime" runat="server" /></td><td><asp:Label ID="lblPermissionFromTime" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_PermissionToTime" runat="server" /></td><td><asp:Label ID="lblPermissionToTime" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:Label ID="lblReason" runat="server" /></td></tr>
      <tr><td><asp:Label ID="lbl_Remarks" runat="server" /></td><td><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></td></tr>
    </table>
    <div id="divLeaveConversation" runat="server"></div>
    <div id="divComments" runat="server"></div>
    <asp:Label ID="lblStatus" runat="server" /> <asp:Label ID="lbl_Error" runat="server" />
    <asp:RadioButton ID="rbApproved" runat="server" GroupName="Status" AutoPostBack="true" OnCheckedChanged="rbApproved_OnCheckedChanged" />
    <asp:RadioButton ID="rbForwarded" runat="server" GroupName="Status" AutoPostBack="true" OnCheckedChanged="rbForwarded_OnCheckedChanged" />
    <asp:RadioButton ID="rbPending" runat="server" GroupName="Status" AutoPostBack="true" OnCheckedChanged="rbPending_OnCheckedChanged" />
    <asp:RadioButton ID="rbRejected" runat="server" GroupName="Status" AutoPostBack="true" OnCheckedChanged="rbRejected_OnCheckedChanged" />
    <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" /> <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
