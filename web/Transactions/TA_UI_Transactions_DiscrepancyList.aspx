<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_DiscrepancyList" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" Culture="en-US" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src='<%= ResolveUrl("~/js/Discrepancy.js") %>'></script>
  <h3><asp:Label ID="lblDiscrepancyReport" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <asp:HiddenField ID="Hidden1" runat="server" /><asp:HiddenField ID="Hidden2" runat="server" /><asp:HiddenField ID="hiddenTime" runat="server" />
  <asp:HiddenField ID="HiddenField1" runat="server" /><asp:HiddenField ID="HiddenField2" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderDiscrepancy" runat="server"><uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" /></asp:PlaceHolder>
  <p><asp:Label ID="lblShift" runat="server" /> <asp:DropDownList ID="ddlShift" runat="server" /></p>
  <div id="divEmployeeDetails" runat="server">
    <asp:Label ID="lblEmpSwipe" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /><ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" />
    <asp:Label ID="lblEmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" /><ajax:AutoCompleteExtender ID="acEmpName" runat="server" TargetControlID="txtEmployeeName" />
    <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" />
    <asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  </div>
  <p><asp:Label ID="lblTimePeriod" runat="server" />
    <asp:Label ID="lblFrom" runat="server" /> <asp:TextBox ID="txtFromDate" runat="server" />
    <asp:CustomValidator ID="cus_FromDate" runat="server" ControlToValidate="txtFromDate" OnServerValidate="ValidateFromDate" Display="None" />
    <asp:RequiredFieldValidator ID="reqFromDate" runat="server" ControlToValidate="txtFromDate" Display="None" />
    <asp:Label ID="lblTo" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
    <asp:CustomValidator ID="cus_ToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="ValidateToDate" Display="None" />
    <asp:CustomValidator ID="cus_ComToDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" />
    <asp:RequiredFieldValidator ID="reqToDate" runat="server" ControlToValidate="txtToDate" Display="None" /></p>
  <p><asp:RadioButton ID="rbtn_WithPunchtype" runat="server" GroupName="Punch" AutoPostBack="true" OnCheckedChanged="rbtn_WithPunchtype_CheckedChanged" />
    <asp:RadioButton ID="rbtn_WithoutPunchtype" runat="server" GroupName="Punch" Checked="true" AutoPostBack="true" OnCheckedChanged="rbtn_WithoutPunchtype_CheckedChanged" />
    <asp:CheckBox ID="cbDiscrepancy" runat="server" Checked="true" /> <asp:CheckBox ID="cbAbsent" runat="server" /></p>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:GridView ID="grd" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" DataKeyNames="CLK_ID"
      OnRowDataBound="grd_RowDataBound" OnRowCreated="grd_OnRowCreated" OnPageIndexChanging="grd_PageIndexChanging">
    <Columns>
      <asp:TemplateField>
        <HeaderTemplate><asp:CheckBox ID="checkall" runat="server" /></HeaderTemplate>
        <ItemTemplate><asp:CheckBox ID="deletethis" runat="server" /><asp:HiddenField ID="hdnManualEntryAlreadyExists" runat="server" Value='<%# Eval("ManualEntryAlreadyExists") %>' /></ItemTemplate>
      </asp:TemplateField>
      <asp:BoundField DataField="Employee_Code_Id" />
      <asp:BoundField DataField="Employee_Name" />
      <asp:TemplateField><ItemTemplate><asp:Label ID="lblClkDate" runat="server" Text='<%# Eval("ClockDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="Shift_Name" />
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtInDate" runat="server" ReadOnly="true" Text='<%# Eval("InDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtInTime" runat="server" ReadOnly="true" Text='<%# Eval("InTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:DropDownList ID="ddlInPunchType" runat="server" Visible="false" /><asp:Label ID="lblInPunchtype" runat="server" Visible="false" Text='<%# Eval("InPunchType") %>' /><asp:Label ID="lblInReader" runat="server" Visible="false" Text='<%# Eval("InReaderID") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtOutDate" runat="server" ReadOnly="true" Text='<%# Eval("OutDate") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtOutTime" runat="server" ReadOnly="true" Text='<%# Eval("OutTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:DropDownList ID="ddlOutPunchType" runat="server" Visible="false" /><asp:Label ID="lblOutPunchtype" runat="server" Visible="false" Text='<%# Eval("OutPunchType") %>' /><asp:Label ID="lblOutReader" runat="server" Visible="false" Text='<%# Eval("OutReaderID") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField><ItemTemplate><asp:TextBox ID="txtReason" runat="server" ReadOnly="true" Text='<%# Eval("Reason") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblClkID" runat="server" Text='<%# Eval("CLK_ID") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblDiscrepancyType" runat="server" Text='<%# Eval("DiscrepancyType") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblShiftStartTime" runat="server" Text='<%# Eval("Shift_StartTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField Visible="false"><ItemTemplate><asp:Label ID="lblShiftEndTime" runat="server" Text='<%# Eval("Shift_EndTime") %>' /></ItemTemplate></asp:TemplateField>
      <asp:BoundField DataField="ShiftInDateTime" Visible="false" />
      <asp:BoundField DataField="MaxHoursBeforeShift" Visible="false" />
    </Columns>
  </asp:GridView>
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" Visible="false" />
  </ContentTemplate></asp:UpdatePanel>
  <div id="iframePopup" runat="server"></div>
</asp:Content>
