<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_ManualTimeEntrySanction" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc1:OrgLevelFilter ID="TA_UC_Organisation" runat="server" />
  <div id="divEmployeeDetails" runat="server">
    <div><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" />
      <ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" /></div>
    <div><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" />
      <ajax:AutoCompleteExtender ID="acEmpName" runat="server" TargetControlID="txtEmployeeName" /></div>
    <div><asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" />
      <ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" /></div>
    <div><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></div>
    <div><asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></div>
  </div>
  <div><asp:Label ID="lbl_From" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" OnServerValidate="ValidateFromDate" Display="None" /></div>
  <div><asp:Label ID="lbl_To" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="None" /></div>
  <div><asp:Label ID="lbl_Status" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server">
    <asp:ListItem Value="All">All</asp:ListItem><asp:ListItem Value="Approved">Approved</asp:ListItem><asp:ListItem Value="Forwarded">Forwarded</asp:ListItem>
    <asp:ListItem Value="Pending" Selected="True">Pending</asp:ListItem><asp:ListItem Value="Rejected">Rejected</asp:ListItem></asp:DropDownList></div>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <input type="hidden" id="hdnManualEntryApprovalStatus" runat="server" />
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <div id="iframePopup" runat="server"></div>
</asp:Content>
