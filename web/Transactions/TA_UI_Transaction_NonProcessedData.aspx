<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_NonProcessedData" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:Label ID="Label6" runat="server" />
  <asp:SiteMapPath ID="site" runat="server" />
  <dx:ASPxGridView ID="grvEmp" runat="server"><Columns><dx:GridViewDataTextColumn FieldName="SwipeCardNo" Caption="SwipeCardNo" /><dx:GridViewDataTextColumn FieldName="PunchTime" Caption="PunchTime" /><dx:GridViewDataTextColumn FieldName="Terminal_Id" Caption="Terminal_Id" /></Columns></dx:ASPxGridView>
  <dx:ASPxGridView ID="grvTerm" runat="server"><Columns><dx:GridViewDataTextColumn FieldName="Terminal_Id" Caption="Terminal_Id" /><dx:GridViewDataTextColumn FieldName="SwipeCardNo" Caption="SwipeCardNo" /><dx:GridViewDataTextColumn FieldName="PunchTime" Caption="PunchTime" /></Columns></dx:ASPxGridView>
  <dx:ASPxGridView ID="grvEmpShift" runat="server"><Columns><dx:GridViewDataTextColumn FieldName="Employee_Code_Id" Caption="Employee_Code_Id" /><dx:GridViewDataTextColumn FieldName="Employee_Name" Caption="Employee_Name" /><dx:GridViewDataTextColumn FieldName="SwipeCardNo" Caption="SwipeCardNo" /></Columns></dx:ASPxGridView>
  <dx:ASPxGridView ID="grvTermPunch" runat="server"><Columns><dx:GridViewDataTextColumn FieldName="SwipeCardNo" Caption="SwipeCardNo" /><dx:GridViewDataTextColumn FieldName="PunchTime" Caption="PunchTime" /><dx:GridViewDataTextColumn FieldName="Terminal_Id" Caption="Terminal_Id" /></Columns></dx:ASPxGridView>
</asp:Content>
