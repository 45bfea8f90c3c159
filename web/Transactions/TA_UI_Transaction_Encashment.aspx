<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_Enchasement" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevelFilter_Updated.ascx" TagPrefix="uc" TagName="OrgLevelFilter" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function encashLeaveType(ddl) {
      document.getElementById('<%= hdnLeaveTypeId.ClientID %>').value = ddl.selectedIndex > 0 ? ddl.value : '';
      var emp = document.getElementById('<%= hdnEmployeeId.ClientID %>').value, x = new XMLHttpRequest();
      x.open('GET', 'AjaxRemainingNoOfEncashmentDays.aspx?EmpId=' + emp + '&leaveTypeId=' + ddl.value, false); x.send();
      var m = /<RemainingNoOfLeaves>([^<]*)</.exec(x.responseText), days = m ? m[1] : '0';
      document.getElementById('<%= txt_RemainingNoOfDays.ClientID %>').value = days;
      document.getElementById('<%= hdnRemainingNoOfDays.ClientID %>').value = days;
    }
  </script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <asp:UpdatePanel ID="upLeave" runat="server"><ContentTemplate>
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Error" runat="server" />
  <div id="divAdmin" runat="server">
    <asp:PlaceHolder ID="PlaceHolder1" runat="server"><uc:OrgLevelFilter ID="TA_uc_OrgLevel_Filter1" runat="server" /></asp:PlaceHolder>
    <p><asp:Label ID="lbl_EmployeeNames" runat="server" /> <asp:DropDownList ID="ddlEmployeeNames" runat="server" onchange="document.getElementById('ctl00_BodyContentPH_hdnEmployeeId').value=this.value"><asp:ListItem Value="-Select-" /></asp:DropDownList>
      <asp:LinkButton ID="btnSearch" runat="server" OnClientClick="return false;" /></p>
  </div>
  <div id="divEmployees" runat="server">
    <p><asp:Label ID="lbl_Code" runat="server" /> <asp:Label ID="lbl_EmpCode" runat="server" /></p>
    <p><asp:Label ID="lbl_Name" runat="server" /> <asp:Label ID="lbl_EmpName" runat="server" /></p>
  </div>
  <p><asp:Label ID="lbl_LeaveType" runat="server" /> * <asp:DropDownList ID="ddl_Leavetype" runat="server" AppendDataBoundItems="true" OnSelectedIndexChanged="ddl_Leavetype_SelectedIndexChanged" onchange="encashLeaveType(this)"><asp:ListItem Value="-Select-" /></asp:DropDownList></p>
  <p><asp:Label ID="lbl_Nodays" runat="server" /> <asp:TextBox ID="txt_RemainingNoOfDays" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lbl_Numberofdaysapp" runat="server" /> * <asp:TextBox ID="txt_Numberofdays" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_Numberofdays" Display="None" />
    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_Numberofdays" Type="Double" MinimumValue="0" MaximumValue="365" Display="None" /></p>
  <p><asp:Label ID="lbl_Reason" runat="server" /> <asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></p>
  <input type="hidden" id="hdnEmployeeId" runat="server" /><input type="hidden" id="hdnRemainingNoOfDays" runat="server" /><input type="hidden" id="hdnLeaveTypeId" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" /> <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  </ContentTemplate></asp:UpdatePanel>
</asp:Content>
