<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transaction_ShiftExchange" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajax" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/ShiftExchange.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Panel ID="pnlProgress" runat="server" style="display:none"><asp:Panel ID="pnlLoading" runat="server"><asp:Label ID="lblLoading" runat="server" /></asp:Panel></asp:Panel>
  <asp:HiddenField ID="hdnProgress" runat="server" />
  <ajax:ModalPopupExtender ID="popupProgress" runat="server" TargetControlID="hdnProgress" PopupControlID="pnlProgress" />
  <div id="iframePopup" runat="server" style="display:none"><asp:Label ID="lblSelectEmployee" runat="server" /></div>
  <asp:Label ID="lbl_Mandatory" runat="server" /> <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_Error" runat="server" /><asp:HiddenField ID="Hidden1" runat="server" />
  <p><asp:Label ID="lblCompany" runat="server" /> <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList></p>
  <p><asp:Label ID="lbl_Date1" runat="server" /> <asp:TextBox ID="txt_E1Date" runat="server" onchange="ShiftExchangeShift(1);ShiftExchangeShift(2);" /></p>
  <p><asp:Label ID="lbl_Employee1Code" runat="server" /> <asp:TextBox ID="txt_Ecode1" runat="server" onchange="ShiftExchangeEmployee(1);" /> <asp:LinkButton ID="btn_Search" runat="server" OnClientClick="ShiftExchangePick('txt_Ecode1');return false;">+</asp:LinkButton>
    <asp:Label ID="lbl_Employee1Name" runat="server" /> <asp:TextBox ID="txt_Emp1Name" runat="server" ReadOnly="true" />
    <asp:Label ID="lbl_ActualShift1" runat="server" /> <asp:TextBox ID="txt_E1ActualShift" runat="server" ReadOnly="true" /></p>
  <p><asp:Label ID="lbl_Employee2Code" runat="server" /> <asp:TextBox ID="txt_Ecode2" runat="server" onchange="ShiftExchangeEmployee(2);" /> <asp:LinkButton ID="btn_search2" runat="server" OnClientClick="ShiftExchangePick('txt_Ecode2');return false;">+</asp:LinkButton>
    <asp:Label ID="lbl_Employee2Name" runat="server" /> <asp:TextBox ID="txt_Emp2Name" runat="server" ReadOnly="true" />
    <asp:Label ID="lbl_ActualShift2" runat="server" /> <asp:TextBox ID="txt_E2ActualShift" runat="server" ReadOnly="true" /></p>
  <asp:Label ID="lbl_Info" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" OnClientClick="return ShiftExchangeCheck();" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" />
</asp:Content>
