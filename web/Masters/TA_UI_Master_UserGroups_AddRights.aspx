<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_UserGroups_AddRights" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/UserGroups.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderUserGroups" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_UserGroup" runat="server" /> <asp:Label ID="lblGroupName" runat="server" />
  <asp:Label ID="lbl_Program" runat="server" />
  <asp:DropDownList ID="DDL_Program" runat="server"><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" /><asp:ListItem Value="5" /></asp:DropDownList>
  <asp:CheckBox ID="chkAllAddM" runat="server" OnCheckedChanged="chkAllAddM_CheckedChanged" /><asp:CheckBox ID="chkAllViewM" runat="server" OnCheckedChanged="chkAllViewM_CheckedChanged" /><asp:CheckBox ID="chkAllModifyM" runat="server" OnCheckedChanged="chkAllModifyM_CheckedChanged" /><asp:CheckBox ID="chkAllDeleteM" runat="server" OnCheckedChanged="chkAllDeleteM_CheckedChanged" />
  <asp:CheckBox ID="chkAllAddT" runat="server" OnCheckedChanged="chkAllAddT_CheckedChanged" /><asp:CheckBox ID="chkAllViewT" runat="server" OnCheckedChanged="chkAllViewT_CheckedChanged" /><asp:CheckBox ID="chkAllModifyT" runat="server" OnCheckedChanged="chkAllModifyT_CheckedChanged" /><asp:CheckBox ID="chkAllDeleteT" runat="server" OnCheckedChanged="chkAllDeleteT_CheckedChanged" />
  <asp:CheckBox ID="chkAllAddR" runat="server" OnCheckedChanged="chkAllAddR_CheckedChanged" /><asp:CheckBox ID="chkAllViewR" runat="server" OnCheckedChanged="chkAllViewR_CheckedChanged" /><asp:CheckBox ID="chkAllModifyR" runat="server" OnCheckedChanged="chkAllModifyR_CheckedChanged" /><asp:CheckBox ID="chkAllDeleteR" runat="server" OnCheckedChanged="chkAllDeleteR_CheckedChanged" />
  <asp:CheckBox ID="chkAllAddOS" runat="server" OnCheckedChanged="chkAllAddOS_CheckedChanged" /><asp:CheckBox ID="chkAllViewOS" runat="server" OnCheckedChanged="chkAllViewOS_CheckedChanged" /><asp:CheckBox ID="chkAllModifyOS" runat="server" OnCheckedChanged="chkAllModifyOS_CheckedChanged" /><asp:CheckBox ID="chkAllDeleteOS" runat="server" OnCheckedChanged="chkAllDeleteOS_CheckedChanged" />
  <asp:CheckBox ID="chkAllAddSS" runat="server" OnCheckedChanged="chkAllAddSS_CheckedChanged" /><asp:CheckBox ID="chkAllViewSS" runat="server" OnCheckedChanged="chkAllViewSS_CheckedChanged" /><asp:CheckBox ID="chkAllModifySS" runat="server" OnCheckedChanged="chkAllModifySS_CheckedChanged" /><asp:CheckBox ID="chkAllDeleteSS" runat="server" OnCheckedChanged="chkAllDeleteSS_CheckedChanged" />
  <asp:Label ID="lblModuleRights" runat="server" /> <asp:Label ID="lblLoading" runat="server" />
  <asp:Panel ID="Panel1" runat="server"> </asp:Panel>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</asp:Content>
