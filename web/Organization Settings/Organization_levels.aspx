<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_Levels" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lblTitle" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="butAdd" runat="server" OnClick="butAdd_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" OnClientClick="return confirm(MsgDeleteRestore[0]);" />
  <dx:ASPxGridView ID="grvLevel" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="levelid" OnHtmlRowCreated="grvLevel_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0"><DataItemTemplate><input type="checkbox" name="chkSelect" value='<%# Eval("levelid") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="levelid" ReadOnly="true" VisibleIndex="1" />
      <dx:GridViewDataTextColumn FieldName="levelName" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="parentlevelid" ReadOnly="true" VisibleIndex="3" />
      <dx:GridViewCommandColumn ShowEditButton="true" VisibleIndex="4" />
      <dx:GridViewDataTextColumn VisibleIndex="5"><DataItemTemplate><a href='Organization_LevelDetails.aspx?tid=<%# Eval("levelid") %>'>Details</a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="6"><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" Text="Delete" CommandName='<%# Eval("levelid") %>' OnClick="btn_delete_Click_1" OnClientClick="return confirm(MsgDeleteRestore[0]);" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="levelsEventData" SelectMethod="selectLevels" UpdateMethod="UpdateLevel" OnUpdated="ObjectDataSource1_Updated" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
</asp:Content>
