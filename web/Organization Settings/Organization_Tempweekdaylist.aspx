<%@ Page Language="C#" AutoEventWireup="true" Inherits="Organization_Settings_Organization_Tempweekdaylist" MasterPageFile="~/Organization Settings/Organization.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<%@ Register Src="~/UserControls/TA_uc_OrganizationLevels.ascx" TagName="TA_uc_OrganizationLevels" TagPrefix="uc1" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:Label ID="lblFilter" runat="server" />
  <uc1:TA_uc_OrganizationLevels ID="ucOrganizationLevel" runat="server" />
  <asp:Label ID="lblStartDate" runat="server" /> <asp:TextBox ID="txtStartDate" runat="server" />
  <asp:Label ID="lblEndDate" runat="server" /> <asp:TextBox ID="txtEndDate" runat="server" />
  <asp:LinkButton ID="btn_Search" runat="server" OnClick="btn_Search_Click" />
  <asp:LinkButton ID="btn_Clear" runat="server" OnClick="btn_Clear_Click" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:HiddenField ID="Hidden1" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_TempWeekDay" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="tempWeekday_Id" OnHtmlRowCreated="grv_TempWeekDay_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='Organization_TemporaryWeekday.aspx?TempWeekDayId=<%# Eval("tempWeekday_Id") %>'><%# Eval("Temporary_FromDate") %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("tempWeekday_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblTemporaryFromDate" runat="server" Text='<%# Eval("Temporary_FromDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Temporary_ToDate" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblclosingtime" runat="server" Text='<%# Eval("Closing_Time") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Reason" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="TempWeekdayEvendata" SelectMethod="SelectTempweekday">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="parentLevelId" SessionField="parentLevelId" Type="Int16" DefaultValue="0" />
      <asp:SessionParameter Name="startDate" SessionField="strStartDate" Type="String" />
      <asp:SessionParameter Name="endDate" SessionField="strEndDate" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
