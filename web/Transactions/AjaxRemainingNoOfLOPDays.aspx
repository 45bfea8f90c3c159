<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxRemainingNoOfLOPDays" %>
<form id="form1" runat="server"></form>
