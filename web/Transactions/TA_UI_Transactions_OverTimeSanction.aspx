<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_OverTimeSanction" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src='<%= ResolveUrl("~/js/OverTime.js") %>'></script>
  <h3><asp:Label ID="lblOverTimeSanction" runat="server" /> <asp:Label ID="lbl_OT_Comp" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc1:OrgLevelFilter ID="TA_UC_Organisation" runat="server" />
  <div><asp:Label ID="lblSanctionType" runat="server" />
    <asp:RadioButton ID="rbtnOverTime" runat="server" GroupName="SanctionType" Checked="true" />
    <asp:RadioButton ID="rbtnCompoff" runat="server" GroupName="SanctionType" />
    <asp:RadioButton ID="rbtnOTCompOff" runat="server" GroupName="SanctionType" /></div>
  <div><asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /></div>
  <div><asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" /></div>
  <div><asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></div>
  <div><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></div>
  <div><asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">Select</asp:ListItem></asp:DropDownList></div>
  <div><asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" />
    <asp:RequiredFieldValidator ID="rfvFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
    <asp:CustomValidator ID="cvrFromDate" runat="server" OnServerValidate="ValidateFromDate" Display="None" /></div>
  <div><asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
    <asp:RequiredFieldValidator ID="rfvToDate" runat="server" ControlToValidate="txtToDate" Display="None" />
    <asp:CustomValidator ID="cvrToDate" runat="server" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cvrComToDate" runat="server" OnServerValidate="CompareDate" Display="None" /></div>
  <div><asp:Label ID="lblStatus" runat="server" /> <asp:DropDownList ID="ddlOTStatus" runat="server">
    <asp:ListItem Value="All" /><asp:ListItem Value="Approved" /><asp:ListItem Value="Forwarded" /><asp:ListItem Value="Pending" Selected="True" /><asp:ListItem Value="Rejected" /></asp:DropDownList></div>
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HyperLink ID="btnView" runat="server" NavigateUrl="javascript:OpenOTSanction()" />
  <div id="myModal" style="display:none"><iframe id="iframePopup" style="width:100%;height:500px"></iframe></div>
</asp:Content>
