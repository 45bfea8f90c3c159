<%@ Page Language="C#" AutoEventWireup="true" Inherits="Base.BasePage" MasterPageFile="~/TimeCheck.master" %>
<%-- The terminals' page that the terminal list and the terminal data type list go back to (its own class is not among the parts): links to both lists. --%>
<asp:Content ContentPlaceHolderID="BodyContentPH" runat="server">
  <p><a href="TA_UI_Master_Terminal.aspx">Terminals</a></p>
  <p><a href="TA_UI_Master_TerminalDatatype.aspx">Terminal data types</a></p>
</asp:Content>
