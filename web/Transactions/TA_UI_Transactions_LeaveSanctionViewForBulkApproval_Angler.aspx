<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveSanctionViewForBulkApproval_Angler" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function selectRows() {
      var ids = [], boxes = document.querySelectorAll('input.laSelect');
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
    }
  </script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" />
  <dx:ASPxGridView ID="gdLeaveSanctionView" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="gdLeaveSanctionView_HtmlRowCreated" OnPageIndexChanged="gdLeaveSanctionView_PageIndexChanged">
    <Columns>
      <dx:GridViewDataTextColumn VisibleIndex="0"><DataItemTemplate><input type="checkbox" id="chkSelect" runat="server" class="laSelect" value='<%# Eval("LeaveApplication_Id") %>' onclick="selectRows()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="EmployeeName" VisibleIndex="1" />
      <dx:GridViewDataTextColumn VisibleIndex="2"><DataItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Duration" VisibleIndex="4" />
      <dx:GridViewDataTextColumn FieldName="LeaveType" VisibleIndex="3" />
      <dx:GridViewDataTextColumn VisibleIndex="5"><DataItemTemplate><asp:Label ID="Label2" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <div id="divMandatory" runat="server">*</div>
  <div id="dvRemarks" runat="server"><asp:TextBox ID="txtRemarks" runat="server" TextMode="MultiLine" /></div>
  <p><asp:TextBox ID="txtApprovalTO" runat="server" /> <asp:TextBox ID="txtApprovalCC" runat="server" /></p>
  <asp:LinkButton ID="btnForward" runat="server" OnClick="btnForward_Click" /> <asp:LinkButton ID="btnApprove" runat="server" OnClick="btnApprove_Click" />
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" /> <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
