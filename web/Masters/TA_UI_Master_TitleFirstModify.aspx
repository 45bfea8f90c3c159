<%@ Page Language="C#" AutoEventWireup="true" Inherits="Master_TA_UI_Master_TitleFirstModify" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderDesignation" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFieds" runat="server" />
  <p><asp:Label ID="lblCompany" runat="server" /> *
    <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">-Select-</asp:ListItem></asp:DropDownList></p>
  <p><asp:Label ID="lbl_DesignationName" runat="server" /> *
    <asp:TextBox ID="txt_TitleName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="ReqValTitleName" runat="server" ControlToValidate="txt_TitleName" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_DesignationDescription" runat="server" />
    <asp:TextBox ID="txt_TitleDesc" runat="server" MaxLength="250" /></p>
  <div id="trStatus" runat="server"><asp:Label ID="lbl_GradeName" runat="server" /> *
    <asp:DropDownList ID="ddl_Grade" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">-Select-</asp:ListItem></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_Grade" InitialValue="0" Display="Dynamic" Text="*" /></div>
  <p><asp:Label ID="lbl_LeavePolicy" runat="server" />
    <asp:DropDownList ID="ddl_Policy" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-">-Select-</asp:ListItem></asp:DropDownList></p>
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValSumRoute" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
