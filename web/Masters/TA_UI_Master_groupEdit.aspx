<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_groupEdit" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/UserGroups.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderAddGroups" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_GroupName" runat="server" /> <asp:TextBox ID="txt_groupName" runat="server" MaxLength="100" />
  <asp:RequiredFieldValidator ID="Req_LeaveType" runat="server" ControlToValidate="txt_groupName" Display="Dynamic" />
  <asp:Label ID="lblIndividualUser" runat="server" />
  <asp:RadioButtonList ID="rbtnIndUsers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rbtnIndUsers_OnSelectedIndexChanged"><asp:ListItem Value="Yes" /><asp:ListItem Value="No" /></asp:RadioButtonList>
  <asp:Label ID="lblSpecialRights" runat="server" /> <asp:CheckBox ID="cbSpecialRights" runat="server" />
  <asp:RadioButtonList ID="rblReportsBasedOn" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="1" /></asp:RadioButtonList>
  <div id="divAllowLeavePastEntry" runat="server"><asp:CheckBox ID="cbAllowLeaveApprovalPastEntry" runat="server" /></div>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>
