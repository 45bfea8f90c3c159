<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_BonusLeaveList" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderBonusLeave" runat="server" /></h3>
  <p><a href="TA_UI_Transactions_BonusLeaveAllocation.aspx"><asp:Label ID="lbl_BonusLeaveAllocation" runat="server" /></a></p>
  <p><asp:Label ID="lbl_BonusLeaveApproval" runat="server" /></p>
</asp:Content>
