<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OnDutySanction" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <uc1:OrgLevelFilter ID="TA_UC_Organisation" runat="server" />
  <div><asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></div>
  <div><asp:Label ID="lbl_From" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" /></div>
  <div><asp:Label ID="lbl_To" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" /></div>
  <div><asp:Label ID="lbl_Status" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem Value="All">All</asp:ListItem><asp:ListItem Value="Approved">Approved</asp:ListItem><asp:ListItem Value="Forwarded">Forwarded</asp:ListItem>
    <asp:ListItem Value="Pending" Selected="True">Pending</asp:ListItem><asp:ListItem Value="Rejected">Rejected</asp:ListItem></asp:DropDownList></div>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
</asp:Content>
