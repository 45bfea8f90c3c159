<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationVehicleList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_TransportationVehicle" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="VehicleId" OnHtmlRowCreated="GridView1_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("VehicleId") %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="VehicleId" Visible="false" />
      <dx:GridViewDataTextColumn FieldName="VehicleNo" />
      <dx:GridViewDataTextColumn FieldName="VehicleDescription" />
      <dx:GridViewDataTextColumn FieldName="IsDeleted">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='TA_UI_MasterTransportationVehicleView.aspx?VehicleId=<%# Eval("VehicleId") %>'>View</a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("VehicleId") %>' Text="Edit" OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("VehicleId") %>' Text="Delete" OnClick="btn_delete_Click_1" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="cls_Master_Transportation" SelectMethod="SelectTransportationVehicleDetails">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
