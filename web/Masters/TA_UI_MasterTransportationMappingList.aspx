<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterTransportationMappingList" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:GridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" AutoGenerateColumns="false">
    <Columns>
      <asp:BoundField DataField="Name" />
      <asp:BoundField DataField="Route_Name" />
      <asp:BoundField DataField="VehicleNo" />
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
    </Columns>
  </asp:GridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="cls_Master_Transportation" SelectMethod="SelectTransportationMappingDetails" />
  <asp:Button ID="btn_add" runat="server" Text="Add" OnClick="btn_add_Click" />
  <asp:Button ID="btn_cancel" runat="server" Text="Back" OnClick="btn_cancel_Click" />
</asp:Content>
