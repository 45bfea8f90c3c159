<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutySanctionView" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" /><asp:HiddenField ID="hdnGetAllid" runat="server" />
  <dx:ASPxGridView ID="gdOndutySanctionView" runat="server" KeyFieldName="Onduty_Id">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_OnDutySanctionModify.aspx?ODID=<%# Eval("Onduty_Id") %>'>View</a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="Employee_Name" />
      <dx:GridViewDataTextColumn FieldName="Onduty_EntryDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_FromDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_FromTime" />
      <dx:GridViewDataTextColumn FieldName="Onduty_ToDate" />
      <dx:GridViewDataTextColumn FieldName="Onduty_ToTime" />
      <dx:GridViewDataTextColumn FieldName="Onduty_Reason" />
      <dx:GridViewDataTextColumn FieldName="Onduty_Status" />
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
