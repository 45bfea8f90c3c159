<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_ShiftExchangeList" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:Label ID="lbl_Error" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <p><asp:Label ID="lblTimePeriod" runat="server" /> <asp:Label ID="lblStartDate" runat="server" /> <asp:TextBox ID="txtStartDate" runat="server" /> <asp:Label ID="lblEndDate" runat="server" /> <asp:TextBox ID="txtEndDate" runat="server" /></p>
  <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" /> <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" /> <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <dx:ASPxGridView ID="grvShiftExchange" runat="server" KeyFieldName="ShiftExchange_Id" OnHtmlRowCreated="grvShiftExchange_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="CompanyName" />
      <dx:GridViewDataTextColumn FieldName="ExchangeDate" />
      <dx:GridViewDataTextColumn FieldName="Employee1" />
      <dx:GridViewDataTextColumn FieldName="Shift1" />
      <dx:GridViewDataTextColumn FieldName="Employee2" />
      <dx:GridViewDataTextColumn FieldName="Shift2" />
    </Columns>
  </dx:ASPxGridView>
</asp:Content>
