<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%-- The CC mail group list that the CC group add and modify pages return to (its own class is not among the parts): a link to add one, and the groups linked to their modify page. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <a href="Organization_CCMailGroupAdd.aspx">Add</a>
  <dx:ASPxGridView ID="gv_CCGroup" runat="server" DataSourceID="odsCCGroup" KeyFieldName="CCGroupID">
    <Columns>
      <dx:GridViewDataTextColumn FieldName="CompanyName" />
      <dx:GridViewDataTextColumn FieldName="DesignationName" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='Organization_CCMailGroupModify.aspx?CCGroupId=<%# Eval("CCGroupID") %>'>Modify</a></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="odsCCGroup" runat="server" TypeName="CCGroupEventData_Angler" SelectMethod="SelectCCGroups" />
</asp:Content>
