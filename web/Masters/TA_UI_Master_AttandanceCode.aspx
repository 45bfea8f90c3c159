<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_AttandanceCode" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Header" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="gv" runat="server" DataSourceID="odsList" KeyFieldName="AttandanceID" OnHtmlRowCreated="gv_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("AttandanceID") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="AttandanceCode" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblAttandanceValue" runat="server" Text='<%# Eval("AttandanceValue") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="CompanyName" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("AttandanceID") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("AttandanceID") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsList" runat="server" TypeName="AttandanceCodeEventData" SelectMethod="SelectAttandance">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
