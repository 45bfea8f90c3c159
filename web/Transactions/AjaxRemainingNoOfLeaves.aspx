<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxRemainingNoOfLeaves" %>
<form id="form1" runat="server"></form>
