<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_PermissionSanction_Angler" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <uc1:OrgLevelFilter ID="TA_UC_Organisation" runat="server" />
  <div id="trEmployeeDetails" runat="server">
    <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txt_EmpName" runat="server" /><ajax:AutoCompleteExtender ID="acEmpName" runat="server" TargetControlID="txt_EmpName" />
    <asp:Label ID="lbl_EmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" /></div>
  <div><asp:Label ID="lbl_From" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" />
    <asp:Label ID="lbl_To" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CustomValidator ID="cus_ComDate" runat="server" OnServerValidate="CompareDate" Display="None" /></div>
  <div><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /><ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" /></div>
  <div><asp:Label ID="lbl_Status" runat="server" /> <asp:DropDownList ID="ddlStatus" runat="server" />
    <asp:CheckBox ID="cbAll" runat="server" Text="All" /> <asp:CheckBox ID="CbApproved" runat="server" Text="Approved" /> <asp:CheckBox ID="CBForwarded" runat="server" Text="Forwarded" />
    <asp:CheckBox ID="CBPending" runat="server" Text="Pending" /> <asp:CheckBox ID="CBRejected" runat="server" Text="Rejected" /> <asp:CheckBox ID="CBResend" runat="server" Text="Resend" />
    <asp:CheckBox ID="CBReply" runat="server" Text="Reply" /></div>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
</asp:Content>
