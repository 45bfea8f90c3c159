<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_HolidayModify" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderHolidays" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server" style="display:none"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
    <asp:Label ID="lbl_Year" runat="server" />
    <asp:HiddenField ID="Hidden1" runat="server" />
    <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
    <asp:Label ID="lblCompanyWise" runat="server" />
    <asp:RadioButton ID="rbYes" runat="server" GroupName="rbLevel" onclick="DisplayLevel()" /><asp:RadioButton ID="rbNo" runat="server" GroupName="rbLevel" onclick="DisplayLevel()" />
    <div id="divTreeview" runat="server"><asp:TreeView ID="tvLevel" runat="server" ShowCheckBoxes="All" /></div>
    <asp:Label ID="lbl_HolidayType" runat="server" />
    <asp:DropDownList ID="ddl_Holidaytype" runat="server">
      <asp:ListItem Value="-Select-" /><asp:ListItem Value="Global Holiday" /><asp:ListItem Value="Restricted Holiday" />
    </asp:DropDownList>
    <asp:Label ID="lbl_From" runat="server" />
    <asp:TextBox ID="txt_HFromDate" runat="server" />
    <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CompareCurrentdate" Display="Dynamic" />
    <asp:Label ID="lbl_To" runat="server" />
    <asp:TextBox ID="txt_HToDate" runat="server" />
    <asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="Dynamic" />
    <asp:CustomValidator ID="CustomValidator2" runat="server" OnServerValidate="CompareTodate" Display="Dynamic" />
    <asp:Label ID="lbl_HolidayDescription" runat="server" />
    <asp:TextBox ID="txt_HDescription" runat="server" MaxLength="500" />
    <asp:LinkButton ID="btn_modify" runat="server" OnClick="btn_modify_Click" OnClientClick="return HolidayCheck();" />
    <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
