<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_GradeList" MasterPageFile="~/TimeCheck.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderGrade" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:LinkButton ID="btn_add" runat="server" OnClick="btn_add_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" />
  <asp:LinkButton ID="btn_Restore" runat="server" OnClick="btn_Restore_Click" />
  <asp:LinkButton ID="btn_PermanentDelete" runat="server" OnClick="btn_PermanentDelete_Click" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" />
  <asp:Label ID="lblDataView" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <asp:HiddenField ID="hdnDeletedData" runat="server" />
  <dx:ASPxGridView ID="grv_grade" runat="server" DataSourceID="ObjectDataSource1" KeyFieldName="Grade_ID" OnHtmlRowCreated="grv_grade_HtmlRowCreated">
    <Columns>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" value='<%# Eval("Grade_ID") %>' disabled='<%# Convert.ToInt32(Eval("InUse")) > 0 %>' onclick="SelectRow()" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="IsDeleted">
        <DataItemTemplate><asp:Label ID="lblIsDeleted" runat="server" Text='<%# Eval("IsDeleted") %>' /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Grade_Name" />
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><a href='TA_UI_Master_GradeView.aspx?Id=<%# Eval("Grade_ID") %>'><%# Session["View"] %></a></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="EditLinkButton" runat="server" CommandName='<%# Eval("Grade_ID") %>' Text='<%# Session["Edit"] %>' OnClick="EditLinkButton_Click" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn>
        <DataItemTemplate><asp:LinkButton ID="btnDelete" runat="server" CommandName='<%# Eval("Grade_ID") %>' Text='<%# Session["Delete"] %>' OnClick="btn_delete_Click_1" /></DataItemTemplate>
      </dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:ObjectDataSource ID="ObjectDataSource1" runat="server" TypeName="GenericEventdata" SelectMethod="SelectGradeList">
    <SelectParameters><asp:SessionParameter Name="userGroupName" SessionField="UserGroupName" Type="String" /></SelectParameters>
  </asp:ObjectDataSource>
</asp:Content>
