<%@ Page Language="C#" AutoEventWireup="true" Inherits="UserDashboard" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:GridView ID="gvBoardDetails" runat="server" />
</asp:Content>
