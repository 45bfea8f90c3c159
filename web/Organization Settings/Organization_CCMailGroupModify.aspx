<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_CCMailGroupModify" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3>CC mail group</h3>
  <asp:SiteMapPath ID="site" runat="server" />
  Organization <asp:Label ID="lblOrganizationData" runat="server" />
  Designation <asp:Label ID="lblDesignationData" runat="server" />
  <div style="display:none">
    <asp:DropDownList ID="ddlOrganization" runat="server" AppendDataBoundItems="true" OnSelectedIndexChanged="ddlOrganization_SelectedIndexChanged"><asp:ListItem Value="0" Text="-Select-" /></asp:DropDownList>
    <asp:DropDownList ID="ddlDesination" runat="server" />
  </div>
  Planned leave <asp:CheckBoxList ID="cblPlanned" runat="server" />
  Unplanned leave <asp:CheckBoxList ID="cblUnPlanned" runat="server" />
  Others <asp:CheckBoxList ID="cblOthers" runat="server" />
  On duty approval <asp:CheckBoxList ID="cblODApproval" runat="server" />
  Mail to the second level (planned) <asp:RadioButton ID="rbYes_Planned" runat="server" GroupName="Planned" Text="Yes" /><asp:RadioButton ID="rbNo_Planned" runat="server" GroupName="Planned" Text="No" />
  Mail to the second level (unplanned) <asp:RadioButton ID="rbYes_UnPlanned" runat="server" GroupName="UnPlanned" Text="Yes" /><asp:RadioButton ID="rbNo_UnPlanned" runat="server" GroupName="UnPlanned" Text="No" />
  <asp:LinkButton ID="btnModify" runat="server" Text="Save" OnClick="btnModify_Click" />
  <asp:LinkButton ID="btnDelete" runat="server" Text="Delete" OnClick="btnDelete_Click" OnClientClick="return confirm('Delete this CC group?');" />
  <asp:LinkButton ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
</asp:Content>
