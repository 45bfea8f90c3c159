<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_CityList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderCity" runat="server" /></h3>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <dx:ASPxGridView ID="grv_city" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="ID">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("ID") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="City" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="State" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="Country" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="IsDeleted" VisibleIndex="4" />
      <dx:GridViewDataTextColumn VisibleIndex="5">
        <DataItemTemplate><a href='TA_UI_Master_CityView.aspx?ID=<%# Eval("ID") %>'><%# Session["View"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="6">
        <DataItemTemplate><a href='TA_UI_Master_CityModify.aspx?ID=<%# Eval("ID") %>'><%# Session["Edit"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="GenericEventdata" SelectMethod="GetCityList">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
