<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_TemporaryWeekday" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblMandatory" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="Hidden2" runat="server" />
  <asp:HiddenField ID="hdfLoadShift" runat="server" />
  <asp:TreeView ID="tvLevel" runat="server" ShowCheckBoxes="All" />
  <table>
    <tr><td><asp:Label ID="lbl_TempWeekFromDate" runat="server" /></td><td><asp:TextBox ID="txtWeekFromDate" runat="server" /><asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="Dynamic" /></td></tr>
    <tr><td><asp:Label ID="lbl_TempWeekToDate" runat="server" /></td><td><asp:TextBox ID="txtWeekToDate" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_ClosingTime" runat="server" /></td><td><asp:TextBox ID="txt_closingtime" runat="server" /> <asp:LinkButton ID="btnLoadShift" runat="server" OnClick="btnLoadShift_Click" CausesValidation="false" /></td></tr>
    <tr id="trShiftLoad" runat="server" style="display:none"><td><asp:Label ID="lblShift" runat="server" /></td><td><asp:CheckBox ID="cbAll" runat="server" onclick="TempWeekdayAll(this)" /><asp:CheckBoxList ID="cklstShift" runat="server" /></td></tr>
    <tr><td><asp:Label ID="lbl_Reason" runat="server" /></td><td><asp:TextBox ID="txt_Reason" runat="server" TextMode="MultiLine" MaxLength="500" /></td></tr>
  </table>
  <asp:Label ID="lblLoading" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" OnClientClick="return TempWeekdayCheck();" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
