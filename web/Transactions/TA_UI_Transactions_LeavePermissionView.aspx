<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeavePermissionView" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <p><asp:Label ID="lbl_EmpName" runat="server" /> <asp:Label ID="lblEmployeeIdData" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /></p>
  <p><asp:Label ID="lbl_PermissionApplicationDate" runat="server" /></p>
  <p><asp:Label ID="lbl_Permissiondate" runat="server" /> <asp:Label ID="lblPermissionDate" runat="server" /></p>
  <p><asp:Label ID="lbl_PermissionFromTime" runat="server" /> <asp:Label ID="lblPermissionFromTime" runat="server" />
    <asp:Label ID="lbl_PermissionToTime" runat="server" /> <asp:Label ID="lblPermissionToTime" runat="server" /> <asp:Label ID="lblAppliedHours" runat="server" /></p>
  <p><asp:Label ID="lbl_Reason" runat="server" /> <asp:Label ID="lblReason" runat="server" /></p>
  <p><asp:Label ID="lbl_Remarks" runat="server" /> <asp:Label ID="lblRemarks" runat="server" /></p>
  <p><asp:Label ID="lbl_Status" runat="server" /> <asp:Label ID="lblStatus" runat="server" /></p>
  <div id="divLeaveConversation" runat="server"></div>
  <p><asp:TextBox ID="txtApprovalCC" runat="server" /> <asp:TextBox ID="txtReasonForCancel" runat="server" TextMode="MultiLine" /></p>
  <asp:Button ID="btnModify" runat="server" OnClick="btnModify_Click" /> <asp:Button ID="btn_Delete" runat="server" Text="Cancel permission" OnClick="btn_Delete_Click" />
  <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
