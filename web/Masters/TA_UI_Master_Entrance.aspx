<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%-- The entrance list that the entrance add, view and modify pages return to (its own class is not among the parts): a link to add one, and the live entrances linked to their view. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <a href="TA_UI_Master_EntranceAdd.aspx">Add</a>
  <dx:ASPxGridView ID="gv_Entrance" runat="server" DataSourceID="odsEntrance" KeyFieldName="Entrance_Id">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Entrance_Name" />
      <dx:GridViewDataTextColumn FieldName="Name" />
      <dx:GridViewDataTextColumn FieldName="Entrance_Description" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_EntranceView.aspx?Entrance_Id=<%# Eval("Entrance_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsEntrance" runat="server" TypeName="EntranceEventData" SelectMethod="SelectEntrances" />
</asp:Content>
