<%@ Page Language="C#" AutoEventWireup="true" Inherits="Landing" MasterPageFile="~/TimeCheck.master" Title="Time and Attendance" %>
<asp:Content ID="cBody" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="trLanding" runat="server">
    <asp:Label ID="lblDemo" runat="server" />
    <asp:HiddenField ID="hfLogout" runat="server" />
    <asp:HiddenField ID="Hidden1" runat="server" />
  </div>
</asp:Content>
