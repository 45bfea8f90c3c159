<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_EncashmentModify" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /> <asp:Label ID="lbl_Error" runat="server" />
  <input type="hidden" id="hdnRemainingNoOfDays" runat="server" /><input type="hidden" id="hdnNumberOfDays" runat="server" />
  <div id="divEmployees" runat="server">
    <p><asp:Label ID="lbl_Code" runat="server" /> <asp:Label ID="lbl_EmpCode" runat="server" /></p>
    <p><asp:Label ID="lbl_Name" runat="server" /> <asp:Label ID="lbl_EmpName" runat="server" /></p>
  </div>
  <p><asp:Label ID="lbl_LeaveType" runat="server" /> <asp:Label ID="lblLeaveTypeData" runat="server" /></p>
  <p><asp:Label ID="lbl_Nodays" runat="server" /> <asp:Label ID="lblRemainingNoOfDaysData" runat="server" /></p>
  <p><asp:Label ID="lbl_Numberofdaysapp" runat="server" /> * <asp:TextBox ID="txt_Numberofdays" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_Numberofdays" Display="None" />
    <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txt_Numberofdays" Type="Double" MinimumValue="0" MaximumValue="365" Display="None" /></p>
  <p><asp:Label ID="lbl_Reason" runat="server" /> <asp:TextBox ID="txtReason" runat="server" TextMode="MultiLine" /></p>
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" /> <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" CausesValidation="false" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
