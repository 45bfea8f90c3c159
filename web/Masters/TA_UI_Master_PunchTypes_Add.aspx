<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_Master_PunchTypes_Add" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Header" runat="server" />
  <asp:Label ID="lbl_man" runat="server" />
  <asp:Label ID="lbl_TerminalId" runat="server" AssociatedControlID="ddl_TerminalId" />
  <asp:DropDownList ID="ddl_TerminalId" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_TerminalId" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_PunchTypes" runat="server" AssociatedControlID="ddl_PunchTypes" />
  <asp:DropDownList ID="ddl_PunchTypes" runat="server">
    <asp:ListItem Value="0" /><asp:ListItem Value="In" /><asp:ListItem Value="Out" /><asp:ListItem Value="Shift In" /><asp:ListItem Value="Shift Out" />
    <asp:ListItem Value="Break In" /><asp:ListItem Value="Break Out" /><asp:ListItem Value="Lunch In" /><asp:ListItem Value="Lunch Out" />
    <asp:ListItem Value="In Duty" /><asp:ListItem Value="Out Duty" /><asp:ListItem Value="Official In" /><asp:ListItem Value="Official Out" />
  </asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_PunchTypes" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_Value" runat="server" AssociatedControlID="txt_Value" />
  <asp:TextBox ID="txt_Value" runat="server" MaxLength="50" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_Value" Display="Dynamic" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" />
</asp:Content>
