<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_PermissionBulkSanction" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function selectRows() {
      var ids = [], boxes = document.getElementsByName('permSelect');
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
    }
  </script>
  <h3><asp:Label ID="lbl_HeaderPermissionSanction" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <dx:ASPxGridView ID="gdPermissionSanctionView" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="gdPermissionSanctionView_HtmlRowCreated" OnPageIndexChanged="gdPermissionSanctionView_PageIndexChanged">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="permSelect" value='<%# Eval("Permission_Id") %>' onclick="selectRows()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="EmployeeName" />
      <dx:GridViewDataTextColumn FieldName="Permission_AppliedDate" />
      <dx:GridViewDataTextColumn FieldName="Permission_Hours" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPermissionStatus" runat="server" Text='<%# Eval("Permission_Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
