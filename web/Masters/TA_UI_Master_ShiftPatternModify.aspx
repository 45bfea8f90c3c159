<%@ Page Language="C#" AutoEventWireup="true" Inherits="Masters_TA_UI_Master_ShiftPatternModify" MasterPageFile="~/TimeCheck.master" %>
<asp:Content ID="Content0" ContentPlaceHolderID="head" runat="server"><script type="text/javascript" src="../js/ShiftPattern.js"></script></asp:Content>
<asp:Content ID="Content1" ContentPlaceHolderID="BodyContentPH" runat="server">
  <h3><asp:Label ID="lbl_HeaderShiftPattern" runat="server" /></h3>
  <asp:SiteMapPath ID="site" runat="server" />
  <p><asp:Label ID="lbl_IndicatesMandatoryFields" runat="server" /></p>
  <p><asp:Label ID="lblCompany" runat="server" />: <asp:Label ID="lblCompanyName" runat="server" /></p>
  <p><asp:Label ID="lbl_PatternName" runat="server" /> *
    <asp:TextBox ID="lblPattern_Name" runat="server" MaxLength="100" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="lblPattern_Name" Display="Dynamic" Text="*" /></p>
  <p><asp:Label ID="lbl_NumberOfDays" runat="server" /> *
    <asp:DropDownList ID="ddl_NoDays" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_NoDays_SelectedIndexChanged"><asp:ListItem Value="0" /><asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem><asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem><asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem><asp:ListItem>13</asp:ListItem><asp:ListItem>14</asp:ListItem><asp:ListItem>15</asp:ListItem><asp:ListItem>16</asp:ListItem><asp:ListItem>17</asp:ListItem><asp:ListItem>18</asp:ListItem><asp:ListItem>19</asp:ListItem><asp:ListItem>20</asp:ListItem><asp:ListItem>21</asp:ListItem><asp:ListItem>22</asp:ListItem><asp:ListItem>23</asp:ListItem><asp:ListItem>24</asp:ListItem><asp:ListItem>25</asp:ListItem><asp:ListItem>26</asp:ListItem><asp:ListItem>27</asp:ListItem><asp:ListItem>28</asp:ListItem><asp:ListItem>29</asp:ListItem><asp:ListItem>30</asp:ListItem><asp:ListItem>31</asp:ListItem></asp:DropDownList>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ddl_NoDays" InitialValue="0" Display="Dynamic" Text="*" />
    <asp:Label ID="lblNoDays" runat="server" Visible="false" />
    <asp:HiddenField ID="hdf_ShiftPatternId" runat="server" />
    <asp:LinkButton ID="butSelect" runat="server" OnClick="butSelect_Click" CausesValidation="false" /></p>
  <asp:Panel ID="Table1" runat="server" />
  <asp:LinkButton ID="btn_Modify" runat="server" OnClick="btn_Modify_Click" />
  <asp:LinkButton ID="btn_Delete" runat="server" OnClick="btn_Delete_Click" CausesValidation="false" Text="Delete" />
  <asp:LinkButton ID="btn_Cancel" runat="server" OnClick="btn_Cancel_Click" CausesValidation="false" />
</asp:Content>
