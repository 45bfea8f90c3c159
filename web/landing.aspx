<%@ Page Language="C#" AutoEventWireup="true" Inherits="Landing" MasterPageFile="~/TimeCheck.master" Title="Time and Attendance" %>
<asp:Content ID="cHead" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="js/Common.js"></script></asp:Content>
<asp:Content ID="cBody" ContentPlaceHolderID="BodyContentPH" runat="server">
  <div id="trLanding" runat="server">
    <asp:Label ID="lblDemo" runat="server" />
    <asp:HiddenField ID="hfLogout" runat="server" />
    <asp:HiddenField ID="Hidden1" runat="server" />
  </div>
</asp:Content>
