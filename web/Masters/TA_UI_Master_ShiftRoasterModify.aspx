<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftRoasterModify" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/ShiftPattern.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <p><asp:Label ID="lblCompany" runat="server" />: <asp:Label ID="lblCompanyName" runat="server" /></p>
  <p><asp:Label ID="lbl_RoasterName" runat="server" /> *
    <asp:TextBox ID="txt_RoasterName" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_RoasterName" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_Nopatterns" runat="server" /> *
    <asp:DropDownList ID="ddl_Nopatterns" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_Nopatterns_SelectedIndexChanged"><asp:ListItem Value="-Select-" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_Nopatterns" InitialValue="-Select-" Display="Dynamic" Text="*" /></p>
  <asp:Panel ID="tbl_ShiftRoaster" runat="server" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Back" runat="server" OnClick="btn_Back_Click" CausesValidation="false" />
</asp:Content>
