<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_OverTimeType" MasterPageFile="~/TimeCheck.master" %>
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
  <dx:ASPxGridView ID="gv" runat="server" DataSourceID="odsList" KeyFieldName="OtTypeID" OnHtmlRowCreated="gv_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("OtTypeID") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="OtType" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblOtCat" runat="server" Text='<%# Eval("OtValue") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="CompanyName" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("OtTypeID") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("OtTypeID") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsList" runat="server" TypeName="OverTimeCodeEventData" SelectMethod="SelectOtType">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
