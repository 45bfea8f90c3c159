<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_BonusLeaveAllocation" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagName="OrgLevelFilter" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblBonusLeave" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server" style="display:none"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderBonusLeave" runat="server" />
  <div id="divEmployeeDetails" runat="server">
    <asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /><ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" />
    <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" /><ajax:AutoCompleteExtender ID="acEmpName" runat="server" TargetControlID="txtEmployeeName" />
    <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" />
    <asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  </div>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <div id="divEmployeeGrid" runat="server">
    <asp:GridView ID="gvEmpBonusLeave" runat="server" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" PageSize="20"
      OnPageIndexChanging="gvEmpBonusLeave_PageIndexChanging" OnPageIndexChanged="gvEmpBonusLeave_PageIndexChanged" OnSorting="gvEmpBonusLeave_Sorting">
      <EmptyDataTemplate><asp:Label ID="lblEmpty" runat="server" OnLoad="GetEmptyText" /></EmptyDataTemplate>
      <Columns>
        <asp:BoundField DataField="EmpAutoId" Visible="false" />
        <asp:TemplateField SortExpression="EmployeeId"><ItemTemplate><asp:Label ID="email_EmployeeId" runat="server" Text='<%# Eval("EmployeeId") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="EmployeeName" SortExpression="EmployeeName" />
        <asp:BoundField DataField="Department" SortExpression="Department" />
        <asp:TemplateField><ItemTemplate><asp:TextBox ID="txt_BonusLeaveQuota" runat="server" MaxLength="3" Text='<%# Eval("BonusLeaveQuota") %>' /></ItemTemplate></asp:TemplateField>
        <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_BonusLeaveTaken" runat="server" Text='<%# Eval("BonusLeaveTaken") %>' /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="BonusLeaveAvailable" />
      </Columns>
    </asp:GridView>
    <asp:ValidationSummary ID="vsBonusLeaveSummary" runat="server" />
    <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  </div>
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
