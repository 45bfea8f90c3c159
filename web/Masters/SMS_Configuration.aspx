<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_SMS_Configuration" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Sms.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_Url" runat="server" /> * <asp:TextBox ID="txt_Gateway" runat="server" MaxLength="500" /></p>
  <p><asp:Label ID="lbl_Des" runat="server" /> * <asp:TextBox ID="txtDesignation" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lblmsgKey" runat="server" /> * <asp:TextBox ID="txtMsgkey" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lblphNO" runat="server" /> * <asp:TextBox ID="txtphNo" runat="server" MaxLength="30" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" OnClientClick="return SmsGatewayCheck();" />
</asp:Content>
