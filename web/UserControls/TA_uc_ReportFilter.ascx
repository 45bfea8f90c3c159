<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_TA_uc_ReportFilter" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:HiddenField ID="Hidden1" runat="server" />
<div id="divEmployeeDetails" runat="server">
<table>
  <tr><td><asp:Label ID="lblEmpSwipe" runat="server" /></td>
    <td><asp:TextBox ID="txtSwipeCard" runat="server" />
      <ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" ServicePath="~/AutoCompleteExtender.asmx" ServiceMethod="GetCardNoForReports" /></td></tr>
  <tr id="trEmployeenameId" runat="server">
    <td><asp:Label ID="lblEmployeeName" runat="server" /></td><td><asp:TextBox ID="txtEmployeeName" runat="server" /></td>
    <td><asp:Label ID="lblEmployeeId" runat="server" /></td><td><asp:TextBox ID="txtEmpId" runat="server" /></td></tr>
  <tr id="trEmployeeCategoryType" runat="server">
    <td><asp:Label ID="lblEmpCategory" runat="server" /></td>
    <td><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td>
    <td><asp:Label ID="lblEmpType" runat="server" /></td>
    <td><asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></td></tr>
  <tr id="trEmployeeDesGender" runat="server">
    <td><asp:Label ID="lblDesignation" runat="server" /></td>
    <td><asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList></td>
    <td><asp:Label ID="lblGender" runat="server" /></td>
    <td><asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem Value="0">All</asp:ListItem><asp:ListItem Value="1">Male</asp:ListItem><asp:ListItem Value="2">Female</asp:ListItem></asp:DropDownList></td></tr>
  <tr>
    <td><asp:Label ID="lblFrom" runat="server" /></td>
    <td><asp:TextBox ID="txtFromDate" runat="server" />
      <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="Dynamic" Text="*" />
      <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" /></td>
    <td><asp:Label ID="lblTo" runat="server" /></td>
    <td><asp:TextBox ID="txtToDate" runat="server" />
      <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="Dynamic" Text="*" />
      <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
      <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" /></td></tr>
</table>
</div>
<table><asp:Panel ID="pnlLevel" runat="server" /></table>
