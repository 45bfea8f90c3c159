<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_LeaveSanctionViewForBulkApproval" MasterPageFile="~/Transactions/Transaction.master" %>
<%@ Register Assembly="DevExpress.Web" Namespace="DevExpress.Web" TagPrefix="dx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <script type="text/javascript">
    function selectRows() {
      var ids = [], boxes = document.getElementsByName('laSelect');
      for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
      document.getElementById('<%= hdnSelectRow.ClientID %>').value = ids.join(',');
    }
  </script>
  <h3><asp:Label ID="lbl_Header" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <asp:HiddenField ID="hdnSelectRow" runat="server" /><asp:HiddenField ID="hdnGetAllid" runat="server" /><asp:HiddenField ID="hdnLeaveApplicationId" runat="server" />
  <dx:ASPxGridView ID="gdLeaveSanctionView" runat="server" KeyFieldName="LeaveApplication_Id" OnHtmlRowCreated="gdLeaveSanctionView_HtmlRowCreated" OnPageIndexChanged="gdLeaveSanctionView_PageIndexChanged">
    <Columns>
      <dx:GridViewDataTextColumn><DataItemTemplate><input type="checkbox" name="laSelect" value='<%# Eval("LeaveApplication_Id") %>' onclick="selectRows()" /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Employee_Code_Id" />
      <dx:GridViewDataTextColumn FieldName="EmployeeName" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label1" runat="server" Text='<%# Eval("ApplicationDate") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
      <dx:GridViewDataTextColumn FieldName="Duration" />
      <dx:GridViewDataTextColumn FieldName="LeaveType" />
      <dx:GridViewDataTextColumn><DataItemTemplate><asp:Label ID="Label2" runat="server" Text='<%# Eval("Status") %>' /></DataItemTemplate></dx:GridViewDataTextColumn>
    </Columns>
  </dx:ASPxGridView>
  <asp:LinkButton ID="btnSave" runat="server" OnClick="btnSave_Click" />
  <asp:LinkButton ID="btnBack" runat="server" OnClick="btnBack_Click" />
</asp:Content>
