<%@ Control Language="C#" AutoEventWireup="true" Inherits="TA_uc_MainMenuMain" %>
<div id="divMenu" runat="server"></div>
<asp:Label ID="lblYear" runat="server" /> <asp:Label ID="lblYearData" runat="server" />
<asp:Label ID="lbl_Login" runat="server" /> <asp:Label ID="lbl_user" runat="server" />
<asp:LinkButton ID="lbtn_logout" runat="server" OnClick="lbtn_logout_Click" />
