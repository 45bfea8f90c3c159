<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_TerminalDatatype" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_HeaderTerminalDatatype1" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_TerminalDatatype" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="TerminalDatatype_ID" OnHtmlRowCreated="grv_TerminalDatatype_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("TerminalDatatype_ID") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Raw_Data_Format" />
      <dx:GridViewDataTextColumn FieldName="FileType" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_TerminalDatatypeView.aspx?TerminalDatatype_ID=<%# Eval("TerminalDatatype_ID") %>'><%# Session["View"] %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("TerminalDatatype_ID") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("TerminalDatatype_ID") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="TerminalDatatypeEventData" SelectMethod="Select_TerminalDatatype">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
