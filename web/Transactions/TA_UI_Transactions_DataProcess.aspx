<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_DataProcess" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:Button ID="btn_Submit" runat="server" Text="Process" OnClick="btn_Submit_Click" />
  <asp:Label ID="lblMessage" runat="server" />
</asp:Content>
