<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_MultiLingual" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/SystemSettings.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_Language" runat="server" /> <asp:DropDownList ID="ddlLanguage" runat="server"><asp:ListItem /></asp:DropDownList>
  <asp:HiddenField ID="hdnLanguage" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
</asp:Content>
