<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_PopUpManualTimeEntryApproval" MasterPageFile="~/TA_Popup_MasterPage.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="Div1" runat="server">
  <asp:GridView ID="gdManualEntrySanctionView" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20"
    OnRowDataBound="gdManualEntrySanctionView_RowDataBound" OnPageIndexChanging="gdManualEntrySanctionView_PageIndexChanging">
    <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
    <Columns>
      <asp:TemplateField>
        <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" AutoPostBack="true" OnCheckedChanged="grv_CheckAll_CheckedChanged" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="chkSelect" runat="server" AutoPostBack="true" OnCheckedChanged="grv_Check_CheckedChanged" Checked='<%# Convert.ToString(Eval("SelectedRecords")) == "1" %>' />
          <asp:Label ID="lblManualTimeEntryId" runat="server" Text='<%# Eval("ManualTimeEntry_Id") %>' Visible="false" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField><ItemTemplate>
        <asp:Label ID="lblManualTimeEntryDate" runat="server" Text='<%# Eval("ManualTimeEntry_Date") %>' Visible="false" />
        <asp:Label ID="lblInEntry" runat="server" Text='<%# Eval("InDateTime") %>' Visible="false" />
        <asp:Label ID="lblOutEntry" runat="server" Text='<%# Eval("OutDateTime") %>' Visible="false" />
        <asp:Label ID="lblManualTimeEntryStatus" runat="server" Text='<%# Eval("ManualTimeEntry_Status") %>' Visible="false" />
        <asp:Label ID="lblManualTimeEntryReason" runat="server" Text='<%# Eval("ManualTimeEntry_Reason") %>' Visible="false" />
      </ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_FirstName" />
      <asp:BoundField DataField="ManualTimeEntry_Date" />
      <asp:BoundField DataField="InDateTime" />
      <asp:BoundField DataField="OutDateTime" />
      <asp:BoundField DataField="ManualTimeEntry_Reason" />
      <asp:BoundField DataField="ManualTimeEntry_Status" />
    </Columns>
  </asp:GridView>
  </div>
  <asp:Label ID="lblRemarks" runat="server" /> <asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" />
  <asp:LinkButton ID="btnApproved" runat="server" OnClick="btn_Approved_Click" />
  <asp:LinkButton ID="btnForwarded" runat="server" OnClick="btn_Forwarded_Click" />
  <asp:LinkButton ID="btnPending" runat="server" OnClick="btn_Pending_Click" />
  <asp:LinkButton ID="btnReject" runat="server" OnClick="btn_Reject_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" />
</asp:Content>
