<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_OverTimeTypeAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_Header" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" />
  <asp:DropDownList ID="ddlCompany" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlCompany" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_OtCat" runat="server" AssociatedControlID="ddlOt" />
  <asp:DropDownList ID="ddlOt" runat="server"><asp:ListItem Value="0" /><asp:ListItem Value="WorkingDay" /><asp:ListItem Value="WeeklyOff" /><asp:ListItem Value="Holiday" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddlOt" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_OverTimeType" runat="server" AssociatedControlID="txt_OverTimeType" />
  <asp:TextBox ID="txt_OverTimeType" runat="server" MaxLength="50" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txt_OverTimeType" Display="Dynamic" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" CausesValidation="false" OnClick="btn_Cancel_Click" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
</asp:Content>
