<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelRights" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblHeading" runat="server" /></h3>
  <asp:Label ID="lbl_UserGroup" runat="server" /> <asp:Label ID="lblGroupName" runat="server" />
  <h4><asp:Label ID="lblLevelRight" runat="server" /></h4>
  <asp:TreeView ID="tvLevel" runat="server" ShowCheckBoxes="All" ExpandDepth="-1" OnTreeNodeCheckChanged="TreeView1_TreeNodeCheckChanged" />
  <asp:LinkButton ID="btn_save" runat="server" OnClick="but_Click" OnClientClick="return confirm(MsgEnterDate);" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</asp:Content>
