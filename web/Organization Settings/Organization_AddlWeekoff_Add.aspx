<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_AddlWeekoff_Add" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Weekof" runat="server" />
  <asp:DropDownList ID="ddl_Day" runat="server">
    <asp:ListItem Value="0" /><asp:ListItem Value="Sunday" /><asp:ListItem Value="Monday" /><asp:ListItem Value="Tuesday" /><asp:ListItem Value="Wednesday" /><asp:ListItem Value="Thursday" /><asp:ListItem Value="Friday" /><asp:ListItem Value="Saturday" />
  </asp:DropDownList>
  <asp:Label ID="lbl_selectedweek" runat="server" />
  <asp:DropDownList ID="ddl_Week" runat="server">
    <asp:ListItem Value="0" /><asp:ListItem Value="First Week" /><asp:ListItem Value="Second Week" /><asp:ListItem Value="Third Week" /><asp:ListItem Value="Fourth Week" /><asp:ListItem Value="Fifth Week" />
  </asp:DropDownList>
  <asp:TreeView ID="tvAdditionalWeeklyOff" runat="server" ShowCheckBoxes="All" />
  <asp:Label ID="lblLoading" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" OnClientClick="return AddlWeekoffCheck();" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
</asp:Content>
