<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_LevelDetails" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_Levels.ascx" TagName="TA_uc_Levels" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <asp:SiteMapPath ID="site" runat="server" />
  <h3><asp:Label ID="lblHead" runat="server" /></h3>
  <div id="btnDiv" runat="server">
    <asp:Label ID="lblFilter" runat="server" />
    <uc1:TA_uc_Levels ID="TA_uc_Levels1" runat="server" />
    <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
    <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" />
  </div>
  <asp:Label ID="lblHead2" runat="server" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_cancel" runat="server" OnClick="btn_cancel_Click" />
  <dx:ASPxGridView ID="grvLevel" runat="server" DataSourceID="ObjectDataSource2" KeyFieldName="id" OnHtmlRowCreated="grvLevel_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0"><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="1"><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" Text='<%# Session["Edit"] %>' CommandName='<%# Eval("levelId") %>' CommandArgument='<%# Eval("id") %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="name" VisibleIndex="2" />
      <dx:GridViewDataTextColumn FieldName="description" VisibleIndex="3" />
      <dx:GridViewDataTextColumn FieldName="isDeleted" VisibleIndex="4"><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("isDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn VisibleIndex="5"><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" Text='<%# Session["Delete"] %>' CommandName='<%# Eval("levelId") %>' CommandArgument='<%# Eval("id") %>' OnClick="deleteLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource2" runat="server" TypeName="org_levelsEventData" SelectMethod="selectLevelChild">
    <SelectParameters>
      <asp:QueryStringParameter Name="levelId" QueryStringField="tid" Type="Int32" DefaultValue="0" />
      <asp:SessionParameter Name="parentId" SessionField="parentLevelIdForSearch" Type="Int32" DefaultValue="0" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
</asp:Content>
