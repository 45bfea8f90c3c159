<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_CCMailGroupAdd" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/OrgSettings.js"></script>
  <h3>CC mail group</h3>
  <asp:SiteMapPath ID="site" runat="server" />
  Organization <asp:DropDownList ID="ddlOrganization" runat="server" AppendDataBoundItems="true" AutoPostBack="true" OnSelectedIndexChanged="ddlOrganization_SelectedIndexChanged"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList>
  Designation <asp:DropDownList ID="ddlDesination" runat="server"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList>
  Planned leave <asp:CheckBoxList ID="cblPlanned" runat="server" />
  Unplanned leave <asp:CheckBoxList ID="cblUnPlanned" runat="server" />
  Others <asp:CheckBoxList ID="cblOthers" runat="server" />
  On duty approval <asp:CheckBoxList ID="cblODApproval" runat="server" />
  Mail to the second level (planned) <asp:RadioButton ID="rbYes_Planned" runat="server" GroupName="Planned" Text="Yes" /><asp:RadioButton ID="rbNo_Planned" runat="server" GroupName="Planned" Text="No" Checked="true" />
  Mail to the second level (unplanned) <asp:RadioButton ID="rbYes_UnPlanned" runat="server" GroupName="UnPlanned" Text="Yes" /><asp:RadioButton ID="rbNo_UnPlanned" runat="server" GroupName="UnPlanned" Text="No" Checked="true" />
  <asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" OnClientClick="return CCGroupCheck();" />
  <asp:LinkButton ID="btnCancel" runat="server" Text="Cancel" OnClick="btnCancel_Click" />
</asp:Content>
