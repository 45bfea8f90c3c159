<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_DashboardRights" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Common.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderUserGroups" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <h4><asp:Label ID="lblDashboardRights" runat="server" /></h4>
  <p><asp:Label ID="lbl_UserGroup" runat="server" /> <asp:Label ID="lblGroupName" runat="server" /></p>
  <p><asp:Label ID="lblAttendanceBoard" runat="server" /> <asp:CheckBox ID="cbAttendanceAll" runat="server" /></p>
  <asp:CheckBoxList ID="chklstAttendance" runat="server" />
  <p><asp:Label ID="lblApprovalBoard" runat="server" /> <asp:CheckBox ID="cbApprovalAll" runat="server" /></p>
  <asp:CheckBoxList ID="chklstApproval" runat="server" />
  <p><asp:Label ID="lblExceptionData" runat="server" /> <asp:CheckBox ID="cbExcepAll" runat="server" /></p>
  <asp:CheckBoxList ID="chklstException" runat="server" />
  <p><asp:Label ID="lblDisplay" runat="server" /> <asp:CheckBox ID="chkbxDash" runat="server" /> <asp:CheckBox ID="chkbxGrid" runat="server" /> <asp:CheckBox ID="chkbxChart" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</asp:Content>
