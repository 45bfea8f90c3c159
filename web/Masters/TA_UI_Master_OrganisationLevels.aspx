<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_OrganisationLevels" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:TreeView ID="tvLevel" runat="server" OnTreeNodePopulate="tvLevel_TreeNodePopulate" />
</asp:Content>
