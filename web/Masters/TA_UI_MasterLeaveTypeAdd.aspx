<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_MasterLeaveTypeAdd" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server" style="display:none"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <asp:Label ID="lbl_Man" runat="server" />
  <p><asp:Label ID="lbl_LeaveType" runat="server" /> *
    <asp:TextBox ID="txt_LeaveType" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="Req_LeaveType" runat="server" ControlToValidate="txt_LeaveType" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_Des" runat="server" /> *
    <asp:TextBox ID="txt_LeaveDesc" runat="server" MaxLength="250" TextMode="MultiLine" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_LeaveDesc" Display="Dynamic" Text="*" /></p>
  <div><asp:Label ID="lblCountFactor" runat="server" />
    <asp:RadioButtonList ID="rbtnCountFactor" runat="server" RepeatDirection="Horizontal"><asp:ListItem Value="1" /><asp:ListItem Value="0" Selected="True" /></asp:RadioButtonList></div>
  <p><asp:Label ID="lblEmpCategory" runat="server" />
    <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true" OnDataBound="ddlEmpCatagory_DataBound"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblEmpType" runat="server" />
    <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true" OnDataBound="ddlEmpType_DataBound"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblGender" runat="server" />
    <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem>Both</asp:ListItem><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lblReligion" runat="server" />
    <asp:DropDownList ID="ddlReligion" runat="server" AppendDataBoundItems="true" OnDataBound="ddlReligion_DataBound"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
