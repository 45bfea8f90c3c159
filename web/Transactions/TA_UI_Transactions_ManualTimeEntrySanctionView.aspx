<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualTimeEntrySanctionView" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:GridView ID="gdManualEntrySanctionView" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true"
    OnPageIndexChanging="gdManualEntrySanctionView_PageIndexChanging" OnPageIndexChanged="gdManualEntrySanctionView_PageIndexChanged" OnSorting="gdManualEntrySanctionView_Sorting">
    <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
    <Columns>
      <asp:BoundField DataField="Employee_FirstName" SortExpression="Employee_FirstName" />
      <asp:BoundField DataField="ManualTimeEntry_Date" SortExpression="ManualTimeEntry_Date" />
      <asp:BoundField DataField="InDateTime" SortExpression="InDateTime" />
      <asp:BoundField DataField="OutDateTime" SortExpression="OutDateTime" />
      <asp:BoundField DataField="ManualTimeEntry_Status" SortExpression="ManualTimeEntry_Status" />
    </Columns>
  </asp:GridView>
  <asp:Button ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
