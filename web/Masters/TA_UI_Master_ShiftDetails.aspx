<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_MasterShiftDetails" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderShift" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="iframePopup" runat="server"></div>
  <asp:Label ID="lbl_Error" runat="server" />
  <asp:Label ID="lblSearchCompany" runat="server" Text="Company" />
  <asp:DropDownList ID="ddlCompany" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCompany_SelectedIndexChanged" DataSourceID="odsCompany"
    DataTextField="CompanyName" DataValueField="CompanyId" AppendDataBoundItems="true"><asp:ListItem Text="-Select-" Value="0" /></asp:DropDownList>
  <asp:ObjectDataSource ID="odsCompany" runat="server" TypeName="ShiftEvenData" SelectMethod="SelectCompany">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="levelRights" SessionField="LevelRights" Type="String" />
      <asp:Parameter Name="companyId" Type="Int32" DefaultValue="0" />
    </SelectParameters>
  </asp:ObjectDataSource>
  <asp:Label ID="lblSearchShift" runat="server" Text="Shift" />
  <asp:DropDownList ID="ddlShift" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlShift_SelectedIndexChanged"><asp:ListItem Text="-Select-" Value="0" /></asp:DropDownList>
  <asp:Label ID="lblShortName" runat="server" Text="Short name" />
  <asp:TextBox ID="txtSearchShort" runat="server" />
  <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
  <asp:Button ID="btn_Clear" runat="server" Text="Clear" OnClick="btn_Clear_Click" />
  <asp:LinkButton ID="btn_Add" runat="server" OnClick="btn_Add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:Button ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <asp:Label ID="lblDataView" runat="server" />
  <dx:ASPxGridView ID="GridView1" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="Shift_Id" OnHtmlRowCreated="GridView1_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Shift_Id") %>' onclick="SelectRow()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn Visible="false"><DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("Isdeleted") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lbl_ShiftName" runat="server" Text='<%# Eval("Shift_Name") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="shiftstart" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblShortName" runat="server" Text='<%# Eval("Shift_ShortName") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="CompanyName" />
      <dx:GridViewDataTextColumn><DataItemTemplate><a href='TA_UI_Master_ShiftView.aspx?ShiftId=<%# Eval("Shift_Id") %>'><%# Session["View"] %></a></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Shift_Id") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Shift_Id") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="ShiftEvenData" SelectMethod="SelectShiftDetails">
    <SelectParameters>
      <asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" />
      <asp:SessionParameter Name="levelRights" SessionField="LevelRights" Type="String" />
    </SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
