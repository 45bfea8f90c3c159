<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualTimeEntryList" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderManualEntry" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div><a href="TA_UI_Transactions_ManualTimeEntryModify.aspx"><asp:Label ID="lbl_ManualTimeEntry" runat="server" /></a></div>
  <div><a href="TA_UI_Transactions_DiscrepancyList.aspx"><asp:Label ID="lblDiscrepancy" runat="server" /></a></div>
  <div id="Import" runat="server"><a href="TA_UI_Transactions_ManualEntryImport.aspx"><asp:Label ID="lbl_ManualTimeEntryImport" runat="server" /></a></div>
  <div id="Export" runat="server"><a href="TA_UI_Transactions_ManualEntryExport.aspx"><asp:Label ID="lbl_ManualTimeEntryExport" runat="server" /></a></div>
</asp:Content>
