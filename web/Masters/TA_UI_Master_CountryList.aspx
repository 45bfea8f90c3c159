<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_CountryList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderCountry" runat="server" /></h3>
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <dx:ASPxGridView ID="grv_country" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="ID">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0">
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("ID") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Country" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="IsDeleted" VisibleIndex="2" />
      <dx:GridViewDataTextColumn VisibleIndex="3">
        <DataItemTemplate><a href='TA_UI_Master_CountryView.aspx?ID=<%# Eval("ID") %>'><%# Session["View"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="4">
        <DataItemTemplate><a href='TA_UI_Master_CountryModify.aspx?ID=<%# Eval("ID") %>'><%# Session["Edit"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="GenericEventdata" SelectMethod="GetCountryList">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
