<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_YearClosureAdd" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">function LoadDropdown() { }</script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:UpdatePanel ID="upOrgLevel" runat="server"><ContentTemplate>
    <asp:Label ID="lblCompany" runat="server" /><asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCompany_SelectedIndexChanged" />
  </ContentTemplate></asp:UpdatePanel>
  <asp:Label ID="lbl_Year" runat="server" /> <asp:Label ID="lblYearSetting" runat="server" />
  <asp:Label ID="lbl_ClosedDate" runat="server" /> <asp:Label ID="lblClosedDate" runat="server" />
  <asp:Label ID="lbl_SuccessiveYear" runat="server" /><asp:DropDownList ID="ddl_SuccessiveYear" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_SuccessiveYear_SelectedIndexChanged" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
</asp:Content>
