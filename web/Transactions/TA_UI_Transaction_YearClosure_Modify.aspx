<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_YearClosure_Modify" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:PlaceHolder ID="PlaceHolderYearClosure" runat="server">
    <h3><asp:Label ID="lblYearClosureModify" runat="server" /></h3>
    <div id="divEmployeeDetails" runat="server">
      <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
      <asp:Button ID="btn_View" runat="server" OnClientClick="location.href='TA_UI_Transactions_YearClosureModify.aspx';return false;" />
    </div>
  </asp:PlaceHolder>
</asp:Content>
