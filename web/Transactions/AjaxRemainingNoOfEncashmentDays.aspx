<%@ Page Language="C#" AutoEventWireup="true" Inherits="Transactions_AjaxRemainingNoOfEncashmentDays" %>
<form id="form1" runat="server"></form>
