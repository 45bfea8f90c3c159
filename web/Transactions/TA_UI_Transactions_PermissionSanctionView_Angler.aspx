<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_PermissionSanctionView" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderPermissionSanction" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <dx:ASPxGridView ID="gdPermissionSanctionView" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="gdPermissionSanctionView_HtmlRowCreated" OnPageIndexChanged="gdPermissionSanctionView_PageIndexChanged">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Transactions_PermissionSanctionModify.aspx?Permission_Id=<%# Eval("Permission_Id") %>&amp;LevelId=<%# Eval("LevelId") %>&amp;Status=<%# Eval("Permission_Status") %>'><%# Eval("EmployeeName") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="PermissionAppliedDate" runat="server" Text='<%# Eval("Permission_AppliedDate", "{0:dd-MMM-yyyy}") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Permission_Hours" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPermissionStatus" runat="server" Text='<%# Eval("Permission_Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
