<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_Master_PunchTypes_List" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Header" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btnsync" runat="server" Enabled="false" OnClick="btnsync_Click" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <div id="iframePopup" runat="server"></div>
  <dx:ASPxGridView ID="grv_InOut" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="PunchType_Id" OnHtmlRowCreated="grv_InOut_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("PunchType_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Terminal_ReaderID" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPunchType" runat="server" Text='<%# Eval("PunchType") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Value" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_PunchTypes_View.aspx?PunchType_Id=<%# Eval("PunchType_Id") %>'><%# Session["View"] %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("PunchType_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("PunchType_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="PunchTypesEventdata" SelectMethod="Select_PunchTypeDetails">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
