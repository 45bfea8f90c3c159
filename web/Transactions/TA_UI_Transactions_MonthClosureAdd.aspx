<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_MonthClosureAdd" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src='<%= ResolveUrl("~/js/MonthClosure.js") %>'></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdn_DateFormat" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:Label ID="lblCompany" runat="server" /><asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:Label ID="lbl_Month" runat="server" /><asp:DropDownList ID="ddl_Month" runat="server">
    <asp:ListItem Value="" /><asp:ListItem Value="01" /><asp:ListItem Value="02" /><asp:ListItem Value="03" /><asp:ListItem Value="04" /><asp:ListItem Value="05" /><asp:ListItem Value="06" />
    <asp:ListItem Value="07" /><asp:ListItem Value="08" /><asp:ListItem Value="09" /><asp:ListItem Value="10" /><asp:ListItem Value="11" /><asp:ListItem Value="12" />
  </asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator7" runat="server" ControlToValidate="ddl_Month" />
  <asp:Label ID="lbl_Year" runat="server" /><asp:DropDownList ID="ddl_Year" runat="server"><asp:ListItem Value="" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator8" runat="server" ControlToValidate="ddl_Year" />
  <asp:Label ID="lbl_StartDate" runat="server" /><asp:TextBox ID="txt_StartDate" runat="server" />
  <asp:Label ID="lbl_EndDate" runat="server" /><asp:TextBox ID="txt_EndDate" runat="server" />
  <asp:Label ID="lbl_ClosedDate" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
