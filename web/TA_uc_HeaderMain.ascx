<%@ Control Language="C#" AutoEventWireup="true" Inherits="TA_uc_HeaderMain" %>
<div id="div_Banner" runat="server">
  <img id="IMG1" runat="server" alt="" /><img id="IMG2" runat="server" alt="" />
  <asp:Literal ID="litLeftNews" runat="server" />
  <asp:Literal ID="litRightNews" runat="server" />
</div>
