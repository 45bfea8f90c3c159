<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualTimeEntry" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:HyperLink ID="lnkAdd" runat="server" NavigateUrl="TA_UI_Transactions_ManualTimeEntryModify.aspx" />
  <asp:GridView ID="gdManualTimeEntry" runat="server" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
      <asp:BoundField DataField="Mdate" />
      <asp:BoundField DataField="InDate" />
      <asp:BoundField DataField="ManualTimeEntry_InTime" />
      <asp:BoundField DataField="OutDate" />
      <asp:BoundField DataField="ManualTimeEntry_OutTime" />
      <asp:BoundField DataField="ManualTimeEntry_Status" />
      <asp:HyperLinkField DataNavigateUrlFields="ManualTimeEntry_Id" DataNavigateUrlFormatString="Transaction_ManualTimeEntryView.aspx?MID={0}" />
      <asp:HyperLinkField DataNavigateUrlFields="ManualTimeEntry_Id" DataNavigateUrlFormatString="TA_UI_Transactions_ManualTimeEntryModify.aspx?MID={0}" />
    </Columns>
  </asp:GridView>
</asp:Content>
