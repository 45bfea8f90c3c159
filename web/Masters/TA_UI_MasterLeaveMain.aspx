<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeaveMain" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Leave" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><a href="TA_UI_MasterLeaveTypeList.aspx"><asp:Label ID="lbl_LeaveType" runat="server" /></a></p>
  <p><a href="TA_UI_MasterLeavePolicyList.aspx"><asp:Label ID="lbl_Policy" runat="server" /></a></p>
</asp:Content>
