<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EmployeeCategoryModify_Angler" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <p><asp:Label ID="lbl_Category" runat="server" /> *
    <asp:TextBox ID="txtCategory" runat="server" MaxLength="50" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtCategory" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_MonToSatWorkHrs" runat="server" /> *
    <asp:TextBox ID="txt_MonToSatWorkHrs" runat="server" MaxLength="6" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_MonToSatWorkHrs" Display="Dynamic" Text="*" /></p>
  <div id="divSatWorkHrs" runat="server"><asp:Label ID="lbl_SatWorkHrs" runat="server" /> *
    <asp:TextBox ID="txt_SatWorkHrs" runat="server" MaxLength="6" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_SatWorkHrs" Display="Dynamic" Text="*" /></div>
  <p><asp:Label ID="lbl_WeekdayWorkHrs" runat="server" /> *
    <asp:TextBox ID="txt_WeekdayWorkHrs" runat="server" MaxLength="6" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txt_WeekdayWorkHrs" Display="Dynamic" Text="*" /></p>
  <div id="divArmisHrs" runat="server"><asp:Label ID="lblArmisHrs" runat="server" /> *
    <asp:TextBox ID="txt_ArmisHrs" runat="server" MaxLength="6" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txt_ArmisHrs" Display="Dynamic" Text="*" /></div>
  <p><asp:Label ID="lblFlexibleTimings" runat="server" />
    <asp:RadioButton ID="rbtnFlexibleYes" runat="server" GroupName="Flexible" />
    <asp:RadioButton ID="rbtnFlexibleNo" runat="server" GroupName="Flexible" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
