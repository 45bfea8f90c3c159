<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_YearClosureModify" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:PlaceHolder ID="PlaceHolderYearClosure" runat="server"><uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" /></asp:PlaceHolder>
  <div id="divEmployeeDetails" runat="server">
    <asp:Label ID="lblEmpSwipe" runat="server" /><asp:TextBox ID="txtSwipeCard" runat="server" /><ajax:AutoCompleteExtender ID="acSwipeCardNo" runat="server" TargetControlID="txtSwipeCard" />
    <asp:Label ID="lblEmployeeName" runat="server" /><asp:TextBox ID="txtEmployeeName" runat="server" /><ajax:AutoCompleteExtender ID="acEmpName" runat="server" TargetControlID="txtEmployeeName" />
    <asp:Label ID="lblEmployeeId" runat="server" /><asp:TextBox ID="txtEmployeeId" runat="server" /><ajax:AutoCompleteExtender ID="acEmployeeId" runat="server" TargetControlID="txtEmployeeId" />
    <asp:Label ID="lblEmpCategory" runat="server" /><asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
    <asp:Label ID="lblEmpType" runat="server" /><asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  </div>
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <asp:GridView ID="grv_YearClosure" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnRowUpdating="grv_YearClosure_RowUpdating" OnRowEditing="grv_YearClosure_RowEditing"
    OnRowCancelingEdit="grv_YearClosure_RowCancelingEdit" OnPageIndexChanging="grv_YearClosure_PageIndexChanging" OnRowDataBound="grv_YearClosure_RowDataBound">
    <Columns><asp:CommandField ShowEditButton="true" ButtonType="Link" /><asp:TemplateField><ItemTemplate><asp:Label ID="lblEmployee_code_Id" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /><asp:Label ID="lblYearClosureId" runat="server" Text='<%# Eval("YearClosure_Id") %>' style="display:none" /></ItemTemplate></asp:TemplateField><asp:BoundField DataField="Employee_Name" ReadOnly="true" /><asp:BoundField DataField="LeaveType" ReadOnly="true" /><asp:TemplateField><ItemTemplate><asp:Label ID="lblCarry_PrevYear" runat="server" Text='<%# Eval("Carry_PrevYear") %>' /></ItemTemplate><EditItemTemplate><asp:TextBox ID="txt_Carry_PrevYear" runat="server" Text='<%# Eval("Carry_PrevYear") %>' /><asp:HiddenField ID="hdnCarryPrevYear" runat="server" Value='<%# Eval("Carry_PrevYear") %>' /></EditItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:Label ID="lblCurrent_Quota" runat="server" Text='<%# Eval("Current_Quota") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:Label ID="lblBorrow_NextYear" runat="server" Text='<%# Eval("Borrow_NextYear") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:Label ID="lblLeave_Taken" runat="server" Text='<%# Eval("Leave_Taken") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:Label ID="lblAvailable_Leaves" runat="server" Text='<%# Eval("Available_Leaves") %>' /></ItemTemplate></asp:TemplateField><asp:TemplateField><ItemTemplate><asp:Label ID="lblEncashment" runat="server" Text='<%# Eval("Encashment") %>' /></ItemTemplate></asp:TemplateField></Columns>
  </asp:GridView>
</asp:Content>
