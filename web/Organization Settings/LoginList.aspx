<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_LoginList" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/OrgSettings.js"></script>
  <h3><asp:Label ID="lbl_HeaderLoginList" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_Logout" runat="server" OnClick="btn_Logout_Click" OnClientClick="return LoginLogoutCheck();" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <dx:ASPxGridView ID="grv_LoginList" runat="server" KeyFieldName="UserId" OnHtmlRowCreated="grv_LoginList_HtmlRowCreated">
    <SettingsPager PageSize="100" />
    <Columns>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("UserId") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="ConcurrentUserId" />
      <dx:GridViewDataTextColumn FieldName="UserId" />
      <dx:GridViewDataTextColumn FieldName="IpAddress" />
      <dx:GridViewDataTextColumn FieldName="LoginTime" />
      <dx:GridViewDataTextColumn FieldName="Status" />
    </Columns>
  </dx:ASPxGridView>
</asp:Content>
