<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_YearSetting" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_ActiveYear" runat="server" />
  <asp:Label ID="lbl_currentyear" runat="server" />
  <asp:ListBox ID="lst_Currentyear" runat="server" Rows="6" />
  <asp:HiddenField ID="hdnSelectedYear" runat="server" />
  <asp:HiddenField ID="hdnActiveYear" runat="server" />
  <asp:LinkButton ID="btn_Createyear" runat="server" OnClientClick="document.getElementById('divCreateYear').style.display='';return false;" />
  <asp:LinkButton ID="btn_SetCurrentyear" runat="server" OnClick="btn_SetCurrentyear_Click1" OnClientClick="return YearSettingPick(true);" />
  <asp:LinkButton ID="btn_DeleteYear" runat="server" OnClick="btn_DeleteYear_Click" OnClientClick="return YearSettingPick(false);" />
  <div id="divCreateYear" style="display:none">
    <asp:Label ID="lbl_startmonth" runat="server" />
    <asp:DropDownList ID="ddlStartMonth" runat="server" />
    <asp:DropDownList ID="ddlStartYear" runat="server" />
    <asp:Label ID="lbl_EndMonth" runat="server" />
    <asp:DropDownList ID="ddlEndMonth" runat="server" />
    <asp:DropDownList ID="ddlEndYear" runat="server" />
    <asp:CheckBox ID="chkHoliday" runat="server" />
    <asp:CheckBox ID="chkShift" runat="server" />
    <div id="pnlWeekOff" runat="server">
      <asp:Label ID="lblWeeklyOffDays" runat="server" />
      <asp:CheckBoxList ID="lstWeeklyOffDays" runat="server" />
      <asp:CheckBox ID="ChbMonday" runat="server" />
      <asp:CheckBox ID="ChbTuesday" runat="server" />
      <asp:CheckBox ID="ChbWednesday" runat="server" />
      <asp:CheckBox ID="ChbThuday" runat="server" />
      <asp:CheckBox ID="ChbFriday" runat="server" />
      <asp:CheckBox ID="ChbSaturday" runat="server" />
      <asp:CheckBox ID="ChbSunday" runat="server" />
    </div>
    <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="if(!YearSettingCheck()) return false;" />
    <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  </div>
</asp:Content>
