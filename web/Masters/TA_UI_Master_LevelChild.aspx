<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelChild" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHead" runat="server" /></h3>
  <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  <asp:GridView ID="grvLevel" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="name" />
      <asp:BoundField DataField="description" />
    </Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="org_levelsEventData" SelectMethod="selectLevelChild">
    <SelectParameters>
      <asp:SessionParameter Name="levelId" SessionField="orgChildId" Type="Int32" DefaultValue="0" />
      <asp:Parameter Name="parentId" Type="Int32" DefaultValue="0" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:Button ID="btn_Add" runat="server" Text="Add" OnClick="btn_Add_Click" />
  <asp:Button ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" />
</asp:Content>
