<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_Transaction_PayrollProcessGrid" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <dx:ASPxGridView ID="grv_Discrepancies" runat="server" DataSourceID="ObjectDataSource1" OnHtmlRowCreated="grv_Discrepancies_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Employee_Name" /><dx:GridViewDataTextColumn FieldName="Employee_Code_Id" /><dx:GridViewDataTextColumn FieldName="InDeviceId" />
      <dx:GridViewDataTextColumn FieldName="clk_InDate" /><dx:GridViewDataTextColumn FieldName="clk_InTime" /><dx:GridViewDataTextColumn FieldName="OutDeviceId" />
      <dx:GridViewDataTextColumn FieldName="clk_outDate1" /><dx:GridViewDataTextColumn FieldName="clk_OutTime" /><dx:GridViewDataTextColumn FieldName="ClockDate" />
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="MonthClosureEventData" SelectMethod="SelectPayrollDiscrepancies">
    <SelectParameters>
      <asp:QueryStringParameter Name="startDate" QueryStringField="StartDate" Type="String" />
      <asp:QueryStringParameter Name="endDate" QueryStringField="EndDate" Type="String" />
      <asp:QueryStringParameter Name="levelId" QueryStringField="LevelID" Type="Int32" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
  <asp:LinkButton ID="btn_IndividualReprocess" runat="server" OnClick="btn_IndividualReprocess_Click" />
</asp:Content>
