<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_View_Angler" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" /><asp:HiddenField ID="hdnGetAllid" runat="server" />
  <dx:ASPxGridView ID="gdLeaveSanctionView" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="gdLeaveSanctionView_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_LeaveSanctionModify_Angler.aspx?LeaveApplication_Id=<%# Eval("LeaveApplication_Id") %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label3" runat="server" Text='<%# Eval("Duration") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Status" />
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
