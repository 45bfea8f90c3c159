<%@ Control Language="C#" AutoEventWireup="true" Inherits="TA_uc_FooterMain" %>
<div>
  <asp:Label ID="lblLastLogin" runat="server" /> <asp:Label ID="lblLastLoginData" runat="server" />
  <asp:Label ID="lblLastLogout" runat="server" /> <asp:Label ID="lblLastLogoutData" runat="server" />
  <asp:Label ID="Label1" runat="server" /> <asp:Label ID="lblFootLink" runat="server" />
</div>
