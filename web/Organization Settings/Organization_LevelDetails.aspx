<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_LevelDetails" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblHeader" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <h4><asp:Label ID="lblHead" runat="server" /></h4>
  <asp:GridView ID="grvLevel" runat="server" DataSourceID="ObjectDataSource1" DataKeyNames="levelIds" AutoGenerateColumns="false" OnRowDataBound="grvLevel_RowDataBound">
    <Columns>
      <%-- A template, not a HyperLinkField: Mono's HyperLinkField keeps the columns of its first binding, and the page binds the grid before it sets the new level. --%>
      <asp:TemplateField><ItemTemplate><asp:HyperLink ID="lnkLevel" runat="server" Text='<%# Eval("levelIds") %>' NavigateUrl='<%# "Organization_LevelDetails.aspx?tid=" + Eval("levelIds") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="parentlevelid" />
      <asp:BoundField DataField="levelName" />
      <asp:BoundField DataField="description" />
      <asp:TemplateField><ItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" OnClientClick="return confirm(MsgEnterDate);"><asp:Label ID="lbllev" runat="server" /></asp:LinkButton></ItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="levelsEventData" SelectMethod="selectChildLevels" DeleteMethod="DelLev">
    <SelectParameters><asp:SessionParameter Name="levelId" SessionField="levelid" Type="Int32" DefaultValue="0" /></SelectParameters>
    <DeleteParameters><asp:Parameter Name="levelIds" Type="String" /><asp:Parameter Name="mode" Type="String" DefaultValue="D" /></DeleteParameters>
  </asp:ObjectDataSource>
  <asp:LinkButton ID="butAdd" runat="server" OnClick="butAdd_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>
