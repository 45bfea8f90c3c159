<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_NewsEdit" MasterPageFile="~/Organization Settings/Organization.master" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript" src="../js/OrgSettings.js"></script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:Label ID="lblError" runat="server" />
  <asp:Label ID="lbl_NewsBanner" runat="server" />
  <asp:RadioButton ID="rbtnNews" runat="server" GroupName="NewsBanner" onclick="ShowMe(1)" />
  <asp:RadioButton ID="rbtnBanner" runat="server" GroupName="NewsBanner" onclick="ShowMe(2)" />
  <asp:Label ID="lbl_Position" runat="server" />
  <asp:RadioButton ID="rbleftNews" runat="server" GroupName="Position" />
  <asp:RadioButton ID="rbRightNews" runat="server" GroupName="Position" />
  <asp:Label ID="lbl_Date" runat="server" /> <asp:TextBox ID="txtDate" runat="server" />
  <asp:CustomValidator ID="CustomValidator1" runat="server" ControlToValidate="txtDate" OnServerValidate="CompareCurrentdate" Display="None" />
  <asp:Label ID="lblToDate" runat="server" /> <asp:TextBox ID="txtToDate" runat="server" />
  <asp:CustomValidator ID="cus_ComDate" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareDate" Display="None" />
  <asp:CustomValidator ID="CustomValidator2" runat="server" ControlToValidate="txtToDate" OnServerValidate="CompareTodate" Display="None" />
  <asp:Label ID="lbl_Active" runat="server" /> <asp:CheckBox ID="cbActive" runat="server" />
  <div id="divNews">
    <asp:Label ID="lblDivNews" runat="server" />
    <asp:Label ID="lbl_Title" runat="server" /> <asp:TextBox ID="txtTitle" runat="server" MaxLength="200" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtTitle" EnableClientScript="false" Display="None" />
    <asp:Label ID="lbl_Des" runat="server" /> <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtDescription" EnableClientScript="false" Display="None" />
  </div>
  <div id="divBanner" style="display:none">
    <asp:Label ID="lblDivBanner" runat="server" />
    <asp:Label ID="lblImage" runat="server" /> <asp:FileUpload ID="fp_Banner" runat="server" />
    <asp:Image ID="imgBanner" runat="server" />
  </div>
  <asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" OnClientClick="return NewsCheck(false);" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
