<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_AddlWeekoff_Modify" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Src="~/UserControls/TA_uc_OrgLevel_Filter_Modify.ascx" TagName="TA_uc_OrgLevel_Filter_Modify" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:Label ID="lbl_man" runat="server" />
  <uc1:TA_uc_OrgLevel_Filter_Modify ID="ucLevels" runat="server" />
  <asp:Label ID="lbl_selectedweek" runat="server" />
  <asp:DropDownList ID="ddl_Day" runat="server">
    <asp:ListItem Value="0" /><asp:ListItem Value="Sunday" /><asp:ListItem Value="Monday" /><asp:ListItem Value="Tuesday" /><asp:ListItem Value="Wednesday" /><asp:ListItem Value="Thursday" /><asp:ListItem Value="Friday" /><asp:ListItem Value="Saturday" />
  </asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ddl_Day" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_Weekof" runat="server" />
  <asp:DropDownList ID="ddl_Week" runat="server">
    <asp:ListItem Value="0" /><asp:ListItem Value="First Week" /><asp:ListItem Value="Second Week" /><asp:ListItem Value="Third Week" /><asp:ListItem Value="Fourth Week" /><asp:ListItem Value="Fifth Week" />
  </asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_Week" InitialValue="0" Display="Dynamic" />
  <asp:Label ID="lbl_Error" runat="server" ForeColor="Red" />
  <asp:LinkButton ID="btn_Save" runat="server" OnClick="btn_Save_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
