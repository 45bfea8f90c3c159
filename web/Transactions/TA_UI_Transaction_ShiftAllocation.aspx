<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_ShiftAllocation" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderTerminal" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="Div1" runat="server"><asp:Label ID="Label1" runat="server" /></div>
  <div id="TerminalDataType" runat="server"><a href="TA_UI_Transaction_ShiftAllocationAdd.aspx"><asp:Label ID="lbl_TerminalDataType" runat="server" /></a></div>
  <div id="TerminalMaster" runat="server"><a href="TA_UI_Transaction_ShiftAllocationDelete.aspx"><asp:Label ID="lbl_TerminalMaster" runat="server" /></a></div>
</asp:Content>
