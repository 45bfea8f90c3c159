<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_MonthClosure" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <dx:ASPxGridView ID="grv_MonthClosure" runat="server" DataSourceID="odsMonthClosure" KeyFieldName="MonthClosure_Id" OnHtmlRowCreated="grv_MonthClosure_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Month" Caption="Month" />
      <dx:GridViewDataTextColumn FieldName="name" />
      <dx:GridViewDataTextColumn FieldName="StartDate" />
      <dx:GridViewDataTextColumn FieldName="EndDate" />
      <dx:GridViewDataTextColumn FieldName="ClosingDate" />
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='TA_UI_Transactions_MonthClosureView.aspx?MonthClose_Id=<%# Eval("MonthClosure_Id") %>'>View</a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsMonthClosure" runat="server" TypeName="MonthClosureEventData" SelectMethod="SelectMonthClosures" />
</asp:Content>
