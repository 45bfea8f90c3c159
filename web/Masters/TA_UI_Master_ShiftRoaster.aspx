<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%-- The shift roster list that the roster view and modify pages return to (its own class is not among the parts; no part adds rosters): the live rosters linked to their view. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <dx:ASPxGridView ID="gv_ShiftRoaster" runat="server" DataSourceID="odsShiftRoaster" KeyFieldName="ShiftRoaster_Id">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="ShiftRoaster_Name" />
      <dx:GridViewDataTextColumn FieldName="NumberOfPatterns" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_ShiftRoasterView.aspx?RoasterId=<%# Eval("ShiftRoaster_Id") %>&amp;Nodays=<%# Eval("NumberOfPatterns") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsShiftRoaster" runat="server" TypeName="ShiftRoasterEventData" SelectMethod="SelectLiveShiftRoasters">
    <SelectParameters><asp:SessionParameter Name="levelRights" SessionField="LevelRights" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
