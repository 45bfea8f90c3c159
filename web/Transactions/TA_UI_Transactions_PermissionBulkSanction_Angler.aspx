<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_PermissionBulkSanction_Angler" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function RedirectionFunction() { location.replace('TA_UI_Transactions_PermissionSanction_Angler.aspx'); }
    function selectRows() {
      var ids = [], boxes = document.querySelectorAll('input.permSelect');
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
    }
  </script>
  <h3><asp:Label ID="lbl_HeaderPermissionSanction" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <div id="divMandatory" runat="server"><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></div>
  <asp:HiddenField ID="hdnLeaveApplicationId" runat="server" /><asp:HiddenField ID="hdnSelectRow" runat="server" /><asp:HiddenField ID="hdnGetAllid" runat="server" />
  <asp:Label ID="lblSelectEmployee" runat="server" />
  <div id="iframePopup" runat="server"></div>
  <dx:ASPxGridView ID="gdPermissionSanctionView" runat="server" KeyFieldName="Permission_Id" OnHtmlRowCreated="gdPermissionSanctionView_HtmlRowCreated" OnPageIndexChanged="gdPermissionSanctionView_PageIndexChanged">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" class="permSelect" value='<%# Eval("Permission_Id") %>' onclick="selectRows()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="EmployeeName" />
      <dx:GridViewDataTextColumn FieldName="LevelName" />
      <dx:GridViewDataTextColumn FieldName="Permission_AppliedDate" />
      <dx:GridViewDataTextColumn FieldName="Permission_Hours" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="lblPermissionStatus" runat="server" Text='<%# Eval("Permission_Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Permission_Reason" />
    </Columns>
  </dx:ASPxGridView>
  <div id="dvRemarks" runat="server">
    <asp:Label ID="lblRemarks" runat="server" /><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" />
    <div id="tdApprovalTo" runat="server"><asp:Label ID="lblApprovalTO" runat="server" /><asp:TextBox ID="txtApprovalTO" runat="server" /><asp:Button ID="btnApprovalTO" runat="server" /></div>
    <asp:Label ID="lblApprovalCC" runat="server" /><asp:TextBox ID="txtApprovalCC" runat="server" /><asp:Button ID="btnApprovalCC" runat="server" />
  </div>
  <asp:LinkButton ID="btnForward" runat="server" OnClick="btnForward_Click" />
  <asp:LinkButton ID="btnApprove" runat="server" OnClick="btnApprove_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
