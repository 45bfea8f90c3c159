<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_GradeAdd" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderGrade" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_GradeName" runat="server" /> *
    <asp:TextBox ID="txt_GradeName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="Req_GradeName" runat="server" ControlToValidate="txt_GradeName" Display="Dynamic" /></p>
  <p><asp:Label ID="lbl_GradeLevel" runat="server" /> *
    <asp:TextBox ID="txt_GradeLevel" runat="server" MaxLength="9" />
    <asp:RequiredFieldValidator ID="Req_GradeLevel" runat="server" ControlToValidate="txt_GradeLevel" Display="Dynamic" />
    <asp:CompareValidator ID="Cmp_GradeLevel" runat="server" ControlToValidate="txt_GradeLevel" Operator="DataTypeCheck" Type="Integer" Display="Dynamic" /></p>
  <p><asp:Label ID="lbl_Man" runat="server" /></p>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" CausesValidation="false" />
</asp:Content>
