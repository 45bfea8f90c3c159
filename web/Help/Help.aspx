<%@ Page Language="C#" AutoEventWireup="true" Inherits="Help_Help" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="accordion" runat="server" class="panel-group"></div>
</asp:Content>
