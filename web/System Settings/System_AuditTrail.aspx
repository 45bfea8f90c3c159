<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_AuditTrail" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderAuditTrail" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblAuditTrailNotDefined" runat="server" Visible="false" Text="No tables are offered for the audit trail." />
  <asp:GridView ID="grvAuditTrail" runat="server" AutoGenerateColumns="false" OnRowCommand="grv_AuditTrail_RowCommand">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate>
          <asp:LinkButton ID="btnLink" runat="server" CommandName="Expand" CssClass="fa fa-plus-circle" Text="+" />
          <asp:CheckBox ID="chkListTable" runat="server" AutoPostBack="true" OnCheckedChanged="chkListTable_CheckedChanged" />
          <asp:HiddenField ID="hdnRowIndex" runat="server" />
        </ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="Table Name" HeaderText="Table Name" />
      <asp:BoundField DataField="Page Name" HeaderText="Page Name" />
      <asp:BoundField DataField="Field Name" HeaderText="Field Name" />
      <asp:BoundField DataField="Label Name" HeaderText="Field" />
      <asp:TemplateField>
        <HeaderTemplate><asp:Label ID="lblInsert" runat="server" Text="Insert" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="chkListInsertField" runat="server" AutoPostBack="true" OnCheckedChanged="chkListInsertField_CheckedChanged" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField>
        <HeaderTemplate><asp:Label ID="lblUpdate" runat="server" Text="Update" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="chkListUpdateField" runat="server" AutoPostBack="true" OnCheckedChanged="chkListUpdateField_CheckedChanged" /></ItemTemplate>
      </asp:TemplateField>
      <asp:TemplateField>
        <HeaderTemplate><asp:Label ID="lblDelete" runat="server" Text="Delete" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="chkListDeleteField" runat="server" AutoPostBack="true" OnCheckedChanged="chkListDeleteField_CheckedChanged" /></ItemTemplate>
      </asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
</asp:Content>
