<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_TerminalAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_TerminalMaster" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lbl_TerminalId" runat="server" AssociatedControlID="txt_TerId" />
  <asp:TextBox ID="txt_TerId" runat="server" MaxLength="50" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txt_TerId" Display="None" />
  <asp:Label ID="lbl_TerminalName" runat="server" AssociatedControlID="txt_TerminalName" />
  <asp:TextBox ID="txt_TerminalName" runat="server" MaxLength="200" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_TerminalName" Display="None" />
  <asp:Label ID="lbl_TerminalDescription" runat="server" AssociatedControlID="txt_TerminalDescription" />
  <asp:TextBox ID="txt_TerminalDescription" runat="server" TextMode="MultiLine" MaxLength="500" />
  <asp:Label ID="lbl_RawDataFormat" runat="server" AssociatedControlID="ddl_DataFormat" />
  <asp:DropDownList ID="ddl_DataFormat" runat="server" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddl_DataFormat" InitialValue="-Select-" Display="None" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
