<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/Organization Settings/Organization.master" %>
<%-- The additional weekly offs that the add, view and modify pages return to (its own class is not among the parts): a link to add one, and the entries linked to their view. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <a href="Organization_AddlWeekoff_Add.aspx">Add</a>
  <asp:GridView ID="grvAddlWeekoff" runat="server" DataSourceID="odsAddlWeekoff" AutoGenerateColumns="false">
    <Columns>
      <asp:HyperLinkField DataTextField="Name" DataNavigateUrlFields="Addl_WeeklyOff_Id" DataNavigateUrlFormatString="Organization_AddlWeekoffView.aspx?AddlWeekoff_Id={0}" />
      <asp:BoundField DataField="Addl_WeekOff_Day" />
      <asp:BoundField DataField="Addl_WeekOff_Week" />
    </Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="odsAddlWeekoff" runat="server" TypeName="AddlWeekOffEventData" SelectMethod="SelectAddlWeekoff">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
