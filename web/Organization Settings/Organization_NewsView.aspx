<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_NewsView" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/OrgSettings.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" OnClientClick="return ListSelected();" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" OnClientClick="return ListSelected(true);" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" OnClientClick="return ListSelected();" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="NewsEvent_Id" OnHtmlRowCreated="GridView1_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("NewsEvent_Id") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='Organization_NewsEdit.aspx?nId=<%# Eval("NewsEvent_Id") %>'><%# Eval("FromDate") %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="ToDate" />
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><%# Eval("NewsEventTitle") %></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><%# Eval("NewsEventDescription") %></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="NewsEventData" SelectMethod="selectNewsList">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="dateFormat" SessionField="MDateFormat" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
