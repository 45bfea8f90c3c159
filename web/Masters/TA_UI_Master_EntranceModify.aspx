<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_EntranceModify" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevel_Filter_Modify.ascx" TagName="TA_uc_OrgLevel_Filter_Modify" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/Terminal.js"></script></asp:Content>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lbl_EntranceMaster" runat="server" />
  <asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" />
  <uc1:TA_uc_OrgLevel_Filter_Modify ID="uc_orglevel" runat="server" />
  <asp:Label ID="lbl_EntranceName" runat="server" AssociatedControlID="txt_EntranceName" />
  <asp:TextBox ID="txt_EntranceName" runat="server" MaxLength="200" />
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txt_EntranceName" Display="None" />
  <asp:Label ID="lbl_EntranceDescription" runat="server" AssociatedControlID="txt_EntranceDescription" />
  <asp:TextBox ID="txt_EntranceDescription" runat="server" TextMode="MultiLine" MaxLength="500" />
  <asp:Label ID="lbl_NoOfINTerminals" runat="server" AssociatedControlID="ddl_NoOfINTerminals" />
  <asp:DropDownList ID="ddl_NoOfINTerminals" runat="server" AutoPostBack="true"><asp:ListItem Value="0" /><asp:ListItem Value="1" Text="1" /><asp:ListItem Value="2" Text="2" /><asp:ListItem Value="3" Text="3" /><asp:ListItem Value="4" Text="4" /><asp:ListItem Value="5" Text="5" /><asp:ListItem Value="6" Text="6" /><asp:ListItem Value="7" Text="7" /><asp:ListItem Value="8" Text="8" /><asp:ListItem Value="9" Text="9" /><asp:ListItem Value="10" Text="10" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="rfvNoOfINTerminals" runat="server" ControlToValidate="ddl_NoOfINTerminals" InitialValue="0" Display="None" />
  <asp:Table ID="Table1" runat="server" />
  <asp:Label ID="lbl_NoOfOUTTerminals" runat="server" AssociatedControlID="ddl_NoOfOUTTerminals" />
  <asp:DropDownList ID="ddl_NoOfOUTTerminals" runat="server" AutoPostBack="true"><asp:ListItem Value="0" /><asp:ListItem Value="1" Text="1" /><asp:ListItem Value="2" Text="2" /><asp:ListItem Value="3" Text="3" /><asp:ListItem Value="4" Text="4" /><asp:ListItem Value="5" Text="5" /><asp:ListItem Value="6" Text="6" /><asp:ListItem Value="7" Text="7" /><asp:ListItem Value="8" Text="8" /><asp:ListItem Value="9" Text="9" /><asp:ListItem Value="10" Text="10" /></asp:DropDownList>
  <asp:RequiredFieldValidator ID="rfvNoOfOUTTerminals" runat="server" ControlToValidate="ddl_NoOfOUTTerminals" InitialValue="0" Display="None" />
  <asp:Table ID="Table2" runat="server" />
  <asp:ValidationSummary ID="ValidationSummary1" runat="server" ShowMessageBox="true" ShowSummary="false" />
  <asp:LinkButton ID="btn_save" runat="server" OnClientClick="return EntranceCheck();" OnClick="btn_save_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" CausesValidation="false" OnClick="btn_cancel_Click" />
</asp:Content>
