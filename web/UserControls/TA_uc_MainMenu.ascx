<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_MainMenu" %>
<div id="divMenu" runat="server"></div>
<div id="Div1" runat="server"><asp:Label ID="lblYear" runat="server" /> <asp:Label ID="lblYearData" runat="server" /></div>
<div id="Div2" runat="server"><asp:Label ID="lbl_Login" runat="server" /> <asp:Label ID="lbl_user" runat="server" /></div>
<div id="Div3" runat="server"><asp:LinkButton ID="lbtn_logout" runat="server" OnClick="lbtn_logout_Click" /></div>
