<%@ Page Language="C#" AutoEventWireup="true" Inherits="System_Settings_System_DateTimeFormat" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderDateandTimeFormat" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_DateFormat" runat="server" />
  <asp:RadioButton ID="rbtnddmmyyyy" runat="server" GroupName="DateFormat" Text="dd/MM/yyyy" /><asp:RadioButton ID="rbtnmmddyyyy" runat="server" GroupName="DateFormat" Text="MM/dd/yyyy" />
  <asp:RadioButton ID="rbtnddmmmyy" runat="server" GroupName="DateFormat" Text="dd-MMM-yyyy" /><asp:RadioButton ID="rbtnmdyy" runat="server" GroupName="DateFormat" Text="M/d/yy" />
  <asp:RadioButton ID="rbtnmmddyy" runat="server" GroupName="DateFormat" Text="MM/dd/yy" /><asp:RadioButton ID="rbtnyymmdd" runat="server" GroupName="DateFormat" Text="yy/MM/dd" />
  <asp:RadioButton ID="rbtnyyyymmdd" runat="server" GroupName="DateFormat" Text="yyyy/MM/dd" />
  <asp:Label ID="lbl_TimeFormat" runat="server" />
  <asp:RadioButton ID="rbtnHHmmss" runat="server" GroupName="TimeFormat" Text="HH:mm" /><asp:RadioButton ID="rbtnhhmmsstt" runat="server" GroupName="TimeFormat" Text="hh:mm tt" />
  <asp:RadioButton ID="rbtnHmmss" runat="server" GroupName="TimeFormat" Text="H:mm" /><asp:RadioButton ID="rbtnhmmsstt" runat="server" GroupName="TimeFormat" Text="h:mm tt" />
  <asp:Label ID="lbl_Info" runat="server" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
</asp:Content>
