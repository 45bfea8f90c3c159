<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_groupView" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderUserGroups" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:Label ID="lblFilter" runat="server" />
  <asp:Label ID="lbl_GroupName" runat="server" /> <asp:TextBox ID="txt_GroupName" runat="server" MaxLength="100" />
  <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
  <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" />
  <asp:GridView ID="grdViewUserGroup" runat="server" AutoGenerateColumns="false" DataSourceID="ObjectDataSource1" OnRowDataBound="grdViewUserGroup_RowDataBound" OnRowCreated="grdViewUserGroup_RowCreated">
    <Columns>
      <asp:TemplateField>
        <ItemTemplate>
          <asp:Label ID="lblID" runat="server" Text='<%# Eval("groupId") %>' Visible="false" />
          <a href='TA_UI_Master_groupEdit.aspx?gid=<%# Eval("groupId") %>&amp;IndUsers=<%# Eval("IndividualUsers") %>&amp;hasSpecialRights=<%# Eval("HasSpecialRights") %>&amp;ReportsBasedOn=<%# Eval("ReportsBasedOn") %>&amp;AllowLeaveApprovalPastEntry=<%# Eval("AllowLeaveApprovalPastEntry") %>'><asp:Label ID="lblHId" runat="server" Text='<%# HttpUtility.HtmlEncode(Convert.ToString(Eval("groupName"))) %>' /></a>
          <a href='TA_UI_Master_UserGroups_AddRights.aspx?gid=<%# Eval("groupId") %>'><asp:Label ID="lblEdit" runat="server" /></a> |
          <a href='TA_UI_Master_LevelRights.aspx?gid=<%# Eval("groupId") %>'><asp:Label ID="lblEditLevel" runat="server" /></a>
          <asp:Label ID="lblslash" runat="server" Text="|" /> <a href='TA_UI_Master_DashboardRights.aspx?gId=<%# Eval("groupId") %>'><asp:Label ID="lblDashboard" runat="server" /></a>
          <asp:Label ID="lblSep" runat="server" Text="|" /> <a href='TA_UI_Master_usergroups_del.aspx?gid=<%# Eval("groupId") %>' onclick="return confirm(MsgConfirmDelete);"><asp:Label ID="lblDele" runat="server" /></a>
        </ItemTemplate>
      </asp:TemplateField>
    </Columns>
    <EmptyDataTemplate><asp:Label ID="lblNoRecords" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="userRightsEventData" SelectMethod="SelectUserGroups">
    <SelectParameters><asp:ControlParameter Name="groupName" ControlID="txt_GroupName" PropertyName="Text" Type="String" ConvertEmptyStringToNull="false" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
