<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_TA_UI_Transactions_AttendanceEntry" MasterPageFile="~/Transactions/Transaction.master" %>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <p><asp:Label ID="lblEmpSwipeCard" runat="server" /> <asp:TextBox ID="txtSwipeCard" runat="server" /> <asp:Label ID="lbl_EmployeeName" runat="server" /> <asp:TextBox ID="txtEmployeeName" runat="server" />
  <asp:Label ID="lblEmployeeId" runat="server" /> <asp:TextBox ID="txtEmployeeId" runat="server" /></p>
  <p><asp:Label ID="lblEmpCategory" runat="server" /> <asp:DropDownList ID="ddlEmpCatagory" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
  <asp:Label ID="lblEmpType" runat="server" /> <asp:DropDownList ID="ddlEmpType" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
  <asp:Label ID="lblDesignation" runat="server" /> <asp:DropDownList ID="ddlDesignation" runat="server" AppendDataBoundItems="true"><asp:ListItem Value="0">All</asp:ListItem></asp:DropDownList>
  <asp:Label ID="lblGender" runat="server" /> <asp:DropDownList ID="ddlGender" runat="server"><asp:ListItem>All</asp:ListItem><asp:ListItem>Male</asp:ListItem><asp:ListItem>Female</asp:ListItem></asp:DropDownList></p>
  <p><asp:DropDownList ID="ddlMonth" runat="server"><asp:ListItem>Select</asp:ListItem><asp:ListItem Value="1">January</asp:ListItem><asp:ListItem Value="2">February</asp:ListItem><asp:ListItem Value="3">March</asp:ListItem><asp:ListItem Value="4">April</asp:ListItem><asp:ListItem Value="5">May</asp:ListItem><asp:ListItem Value="6">June</asp:ListItem><asp:ListItem Value="7">July</asp:ListItem><asp:ListItem Value="8">August</asp:ListItem><asp:ListItem Value="9">September</asp:ListItem><asp:ListItem Value="10">October</asp:ListItem><asp:ListItem Value="11">November</asp:ListItem><asp:ListItem Value="12">December</asp:ListItem></asp:DropDownList>
  <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddlMonth" InitialValue="Select" EnableClientScript="false" />
  <asp:DropDownList ID="ddlYear" runat="server" /> <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ddlYear" InitialValue="Select" EnableClientScript="false" />
  <asp:LinkButton ID="btn_View" runat="server" OnClick="btn_View_Click" /></p>
  <asp:GridView ID="grv_AttendenceEntry" runat="server" AutoGenerateColumns="false" DataKeyNames="Employee_Auto_Id" AllowPaging="true" AllowSorting="true" PageSize="20"
    OnRowDataBound="grv_AttendenceEntry_RowDataBound" OnRowEditing="grv_AttendenceEntry_RowEditing" OnPageIndexChanging="grv_AttendenceEntry_PageIndexChanging"
    OnRowUpdating="grv_AttendenceEntry_RowUpdating" OnRowCancelingEdit="grv_AttendenceEntry_RowCancelingEdit" OnSorting="grv_AttendenceEntry_Sorting">
    <Columns>
      <asp:CommandField ShowEditButton="true" />
      <asp:BoundField DataField="Employee_Name" HeaderText="Name" SortExpression="Employee_Name" ReadOnly="true" />
      <asp:BoundField DataField="SwipeCardNo" HeaderText="Card No" ReadOnly="true" />
      <asp:TemplateField HeaderText="Present" ItemStyle-Wrap="false"><ItemTemplate><asp:Label ID="lblPresentDays" runat="server" Text='<%# Eval("PresentDays") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtPresentDays" runat="server" /><asp:HiddenField ID="htnPresentday" runat="server" Value='<%# Eval("PresentDays") %>' /></EditItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="OD"><ItemTemplate><asp:Label ID="lblOD" runat="server" Text='<%# Eval("OD") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Employee Id" SortExpression="Employee_Code_Id"><ItemTemplate><asp:Label ID="lblEmpId" runat="server" Text='<%# Eval("Employee_Code_Id") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="EL"><ItemTemplate><asp:Label ID="lblEL" runat="server" Text='<%# Eval("EL") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="CL"><ItemTemplate><asp:Label ID="lblCL" runat="server" Text='<%# Eval("CL") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="SL"><ItemTemplate><asp:Label ID="lblSL" runat="server" Text='<%# Eval("SL") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="LOP"><ItemTemplate><asp:Label ID="lblLOP" runat="server" Text='<%# Eval("LOP") %>' /></ItemTemplate></asp:TemplateField>
      <asp:TemplateField HeaderText="Other days"><ItemTemplate><asp:Label ID="lblOtherDays" runat="server" Text='<%# Eval("OtherDays") %>' /></ItemTemplate>
        <EditItemTemplate><asp:TextBox ID="txtDifferentdays" runat="server" Text='<%# Eval("OtherDays") %>' /></EditItemTemplate></asp:TemplateField>
    </Columns>
  </asp:GridView>
</asp:Content>
