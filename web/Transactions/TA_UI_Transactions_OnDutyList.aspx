<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutyList" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:GridView ID="gdOnDuty" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
      <asp:BoundField DataField="Onduty_EntryDate" />
      <asp:BoundField DataField="Onduty_FromDate" />
      <asp:BoundField DataField="Onduty_FromTime" />
      <asp:BoundField DataField="Onduty_ToDate" />
      <asp:BoundField DataField="Onduty_ToTime" />
      <asp:BoundField DataField="Onduty_Status" />
      <asp:HyperLinkField DataNavigateUrlFields="Onduty_Id" DataNavigateUrlFormatString="TA_UI_Transactions_OnDutyEntryView.aspx?MID={0}" />
    </Columns>
  </asp:GridView>
</asp:Content>
