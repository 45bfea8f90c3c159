<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_ShiftAllocationAdd" MasterPageFile="~/Transactions/Transaction.master" EnableEventValidation="false" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/ShiftAllocation.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblLoading" runat="server" style="display:none" /><asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lbl_Info" runat="server" /> <asp:Label ID="lblError" runat="server" />
  <p><asp:Label ID="lblMode" runat="server" /> <asp:RadioButton ID="rbtnManual" runat="server" GroupName="Mode" Checked="true" onclick="ModeOfAllocation();" /> <asp:RadioButton ID="rbtnImport" runat="server" GroupName="Mode" onclick="ModeOfAllocation();" /></p>
  <div id="divManual" runat="server">
    <p><asp:Label ID="lblAllocationType" runat="server" /> <asp:RadioButton ID="rbtnSingle" runat="server" GroupName="Sel" Checked="true" onclick="SelectMode();" /> <asp:RadioButton ID="rbtnMultiple" runat="server" GroupName="Sel" onclick="SelectMode();" /> <asp:Label ID="lblcount" runat="server" /></p>
    <div id="divSingle" runat="server"><asp:Label ID="lblEmployeeCode" runat="server" /> <input type="text" id="txtEmpCode" /> <input type="button" value="+" onclick="OpenEmployees(document.getElementById('txtEmpCode').value);" /></div>
    <div id="divMultiple" runat="server"><asp:Label ID="lblSelectEmployee" runat="server" /> <asp:Button ID="btn_Add" runat="server" OnClick="btn_Add_Click" OnClientClick="OpenEmployees('');return false;" CausesValidation="false" /></div>
    <asp:Label ID="lbl_SelectedEmployees" runat="server" />
    <asp:GridView ID="grv_Employees" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10" OnPageIndexChanging="grv_Employees_PageIndexChanging" OnRowDeleting="grv_Employees_RowDeleting" OnRowDataBound="grv_Employees_RowDataBound">
      <Columns>
        <asp:CommandField ShowDeleteButton="true" ButtonType="Link" DeleteText="Delete" />
        <asp:TemplateField><ItemTemplate><asp:Label ID="lbl_EmpAutoId" runat="server" Text='<%# Eval("EmpID") %>' style="display:none" /><asp:Label ID="lbl_LoginEmployeeId" runat="server" Text='<%# Eval("LoginEmployeeId") %>' style="display:none" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="EmployeeId" />
        <asp:BoundField DataField="EmployeeName" />
      </Columns>
    </asp:GridView>
    <p><asp:RadioButton ID="rbtnShiftPattern" runat="server" GroupName="Kind" Checked="true" onclick="showPattern();" /> <asp:RadioButton ID="rbtnShiftRoaster" runat="server" GroupName="Kind" onclick="showPattern();" /> <asp:RadioButton ID="rbtnShifts" runat="server" GroupName="Kind" onclick="showPattern();" /></p>
    <div id="divPattern"><asp:Label ID="lbl_ShiftPattern" runat="server" />
      <asp:DropDownList ID="ddl_Pattern" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_Pattern_SelectedIndexChanged" AppendDataBoundItems="true"><asp:ListItem Value="-Select-" /></asp:DropDownList>
      <asp:Label ID="lbl_ActualPattern" runat="server" /> <asp:Label ID="lbl_Pattern" runat="server" />
      <asp:Label ID="lbl_StartDay" runat="server" /> <asp:DropDownList ID="ddl_StartDay" runat="server"><asp:ListItem Value="0" /></asp:DropDownList></div>
    <div id="divRoster"><asp:Label ID="lblShiftRoaster" runat="server" /> <asp:DropDownList ID="ddlShiftRoaster" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-" /></asp:DropDownList></div>
    <div id="divShifts"><asp:Label ID="lblShifts" runat="server" /> <asp:DropDownList ID="ddlShifts" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="-Select-" /></asp:DropDownList>
      <asp:Label ID="lblWeeklyOffDays" runat="server" />
      <asp:ListBox ID="lstWeeklyOffDays" runat="server" SelectionMode="Multiple"><asp:ListItem Value="1" /><asp:ListItem Value="2" /><asp:ListItem Value="3" /><asp:ListItem Value="4" /><asp:ListItem Value="5" /><asp:ListItem Value="6" /><asp:ListItem Value="7" /></asp:ListBox></div>
    <p><asp:Label ID="lbl_ScheduleFrom" runat="server" /> <asp:TextBox ID="txt_StartDate" runat="server" /> <asp:CustomValidator ID="CustomValidator1" runat="server" OnServerValidate="CheckStartDate" Display="Dynamic" />
      <asp:Label ID="lbl_ScheduleTo" runat="server" /> <asp:TextBox ID="txt_ToDate" runat="server" /> <asp:CustomValidator ID="CustomValidator3" runat="server" OnServerValidate="CheckToDate" Display="Dynamic" /></p>
    <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Mandatory" runat="server" />
    <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
    <asp:Button ID="btn_ShiftAllocationView" runat="server" OnClientClick="window.open('ShiftAllocationView_Popup.aspx?Shift=Permanent');return false;" CausesValidation="false" />
  </div>
  <div id="divImport" runat="server" style="display:none">
    <asp:Label ID="lblImportFilePath" runat="server" /> <asp:FileUpload ID="fup_ShiftImport" runat="server" />
    <asp:Label ID="Label1" runat="server" />
    <asp:CheckBox ID="ChbMonday" runat="server" /><asp:CheckBox ID="ChbTuesday" runat="server" /><asp:CheckBox ID="ChbWednesday" runat="server" /><asp:CheckBox ID="ChbThuday" runat="server" /><asp:CheckBox ID="ChbFriday" runat="server" /><asp:CheckBox ID="ChbSaturday" runat="server" /><asp:CheckBox ID="ChbSunday" runat="server" />
    <asp:CheckBox ID="chkSkip" runat="server" /> <asp:Label ID="lbl_Mandatory1" runat="server" />
    <asp:Button ID="btn_Upload" runat="server" OnClick="btn_btn_Upload" CausesValidation="false" />
    <asp:Button ID="btn_Template" runat="server" OnClick="btnTemplate_Click" CausesValidation="false" />
    <asp:Label ID="lblDataView" runat="server" /> <asp:Label ID="lblUnProcess" runat="server" />
    <dx:ASPxGridView ID="grvImportDetails" runat="server">
      <Columns><dx:GridViewDataTextColumn FieldName="Employee_Id" /><dx:GridViewDataTextColumn FieldName="Year" /><dx:GridViewDataTextColumn FieldName="Month" /><dx:GridViewDataTextColumn FieldName="RawData" /></Columns>
    </dx:ASPxGridView>
  </div>
  <asp:Button ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
