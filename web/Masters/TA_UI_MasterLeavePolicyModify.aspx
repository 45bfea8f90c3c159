<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeavePolicyModify" MasterPageFile="~/TimeCheck.master" EnableEventValidation="false" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/LeavePolicy.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderLeavePolicy" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <p><asp:Label ID="lbl_PolicyName" runat="server" /> * <asp:TextBox ID="txt_PolicyName" runat="server" MaxLength="100" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:Label ID="lblSelectedCategory" runat="server" />
    <asp:Label ID="lblEmpType" runat="server" /> <asp:Label ID="lblSelectedType" runat="server" />
    <asp:Label ID="lblGender" runat="server" /> <asp:Label ID="lblSelectedGender" runat="server" />
    <asp:Label ID="lblReligion" runat="server" /> <asp:Label ID="lblSelectedReligion" runat="server" />
    <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></p>
  <asp:Label ID="lbl_LeaveConfi" runat="server" />
  <asp:Panel ID="PH_DynmCtrl" runat="server" />
  <p><asp:CheckBox ID="chkPermission" runat="server" />
    <asp:Label ID="lbl_MaxPermissionHoursPerMonth" runat="server" /> <asp:TextBox ID="txt_MaxHrsMonth" runat="server" MaxLength="5" />
    <asp:Label ID="lbl_MaxNoOfInstancesPerMonth" runat="server" /> <asp:TextBox ID="txt_MaxInstances" runat="server" MaxLength="2" onkeypress="return number_only(event,this);" />
    <asp:Label ID="lbl_MaxPermissionHoursPerInstance" runat="server" /> <asp:TextBox ID="txt_MaxHrsInstance" runat="server" MaxLength="5" onchange="CopyHrsInstance(this);" />
    <asp:HiddenField ID="txt_MaxHrsInstanceHdn" runat="server" />
    <asp:CheckBox ID="chkBeforeLeave" runat="server" /> <asp:CheckBox ID="chkAfterLeave" runat="server" /></p>
  <p><asp:CheckBox ID="chkOverTimeType" runat="server" />
    <asp:RadioButton ID="rbt_HourWise" runat="server" GroupName="OT" onclick="SetOTType(1);" /> <asp:RadioButton ID="rbt_DayWise" runat="server" GroupName="OT" onclick="SetOTType(2);" />
    <asp:Label ID="lblValidsDays" runat="server" /> <asp:TextBox ID="txtValidsDays" runat="server" MaxLength="3" onkeypress="return number_only(event,this);" />
    <asp:Label ID="lblHalfDayComoff" runat="server" /> <asp:TextBox ID="txtHalfDayComoff" runat="server" MaxLength="5" />
    <asp:Label ID="lblFullDayComoff" runat="server" /> <asp:TextBox ID="txtFullDayComoff" runat="server" MaxLength="5" /></p>
  <asp:HiddenField ID="hdnLeaveCount" runat="server" />
  <asp:HiddenField ID="hdfOTHourType" runat="server" />
  <asp:HiddenField ID="hdfOTDayType" runat="server" />
  <asp:HiddenField ID="hdfFilter" runat="server" />
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" OnClientClick="return FieldValidation('');" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
</asp:Content>
